/*
 * Write decodes Flags, Count and a ulong array from bytes through PacketCodec, and Reset delegates
 * to PacketCodec.Reset. MessageId is read from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerUlidSetPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20696u);
		public ushort Flags;
		public byte Count;
		public ulong[] UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
