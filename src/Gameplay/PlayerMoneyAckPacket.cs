/*
 * Encodes Amount and Kind through PacketCodec, and GetLength builds a new encoding only to return
 * its length. MessageId comes from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerMoneyAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19916u);
		public uint Amount;
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
