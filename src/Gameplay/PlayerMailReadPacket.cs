/*
 * Write decodes Flags and Count from a received byte array via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMailReadPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20324u);
		public ushort Flags;
		public ushort Count;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
