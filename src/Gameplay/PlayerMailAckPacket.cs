/*
 * Encodes a 64-bit MailId and Flags through PacketCodec, and GetLength re-encodes the packet to
 * count the bytes. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMailAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20300u);
		public ulong MailId;
		public ushort Flags;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
