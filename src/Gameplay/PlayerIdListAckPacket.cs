/*
 * Encodes IdList through PacketCodec. The list starts empty rather than null, and GetLength
 * re-encodes to count the bytes. MessageId comes from ConstantTable.
 */
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerIdListAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21432u);
		public List<uint> IdList = new List<uint>();

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
