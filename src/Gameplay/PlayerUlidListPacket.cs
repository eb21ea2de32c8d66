/*
 * Write decodes Flags, Count and the ulong UlidList array from bytes via PacketCodec, and Reset
 * delegates to PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerUlidListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20728u);
		public ushort Flags;
		public byte Count;
		public ulong[] UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
