/*
 * Write decodes State and Flags from a received byte array via PacketCodec, and Reset delegates to
 * the codec. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class ZoneSmallStatePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19156u);
		public byte State;
		public ushort Flags;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
