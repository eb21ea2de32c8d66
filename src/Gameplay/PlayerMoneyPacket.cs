/*
 * Write decodes Kind and Flags from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId comes from a ConstantTable lookup.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMoneyPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19908u);
		public byte Kind;
		public ushort Flags;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
