/*
 * Write decodes Count and Flags from a received byte array through PacketCodec, and Reset
 * delegates to the codec. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerCounterListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20944u);
		public uint Count;
		public ushort Flags;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
