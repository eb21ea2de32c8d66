/*
 * Write decodes Flags, Kind, Time, Score, Value, a byte Count and the SPlayerUlidNode list via
 * PacketCodec, and Reset delegates to the codec. UlidList has no initializer, so it starts null on
 * a new instance.
 */
using System;
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerRecordListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21328u);
		public ushort Flags;
		public byte Kind;
		public uint Time;
		public uint Score;
		public uint Value;
		public byte Count;
		public List<SPlayerUlidNode> UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
