/*
 * Write decodes MailId and Flags from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId is a one-time ConstantTable lookup.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMailPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20312u);
		public ulong MailId;
		public ushort Flags;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
