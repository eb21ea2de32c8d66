/*
 * Write decodes Count, Flags and Kind from received bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is looked up in ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerAirShipHelpPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20976u);
		public ushort Count;
		public ushort Flags;
		public byte Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
