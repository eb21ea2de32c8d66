/*
 * Encodes Amount and the Reason string through PacketCodec. GetLength re-encodes, so its value
 * grows with the encoded length of Reason.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerCoinAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20532u);
		public uint Amount;
		public string Reason;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
