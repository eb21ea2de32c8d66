/*
 * Encodes Count and a list of ulong values through PacketCodec, and GetLength re-encodes to
 * measure. The list is null on a new instance.
 */
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerUlidListAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20716u);
		public byte Count;
		public List<ulong> UlidList;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
