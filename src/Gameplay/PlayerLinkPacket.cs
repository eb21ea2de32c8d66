/*
 * Write decodes Flags and Time from received bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is read from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerLinkPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21012u);
		public ushort Flags;
		public uint Time;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
