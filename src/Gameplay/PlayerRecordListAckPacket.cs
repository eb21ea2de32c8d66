/*
 * Encodes Flags and Kind through PacketCodec, and GetLength re-encodes the packet to return its
 * byte count. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerRecordListAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21336u);
		public ushort Flags;
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
