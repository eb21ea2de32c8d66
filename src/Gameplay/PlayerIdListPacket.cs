/*
 * Encodes IdList, which begins as an empty list rather than null, through PacketCodec. GetLength
 * encodes again and returns the byte count, and MessageId comes from ConstantTable.
 */
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerIdListPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21500u);
		public List<uint> IdList = new List<uint>();

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
