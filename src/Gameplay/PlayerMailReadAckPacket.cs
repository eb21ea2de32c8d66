/*
 * Encodes only Flags through PacketCodec, and GetLength encodes again to return the byte count.
 * MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMailReadAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20320u);
		public ushort Flags;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
