/*
 * Encodes the Notice string through PacketCodec. GetLength re-encodes, so it tracks the encoded
 * size of the string.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerNoticePacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20544u);
		public string Notice;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
