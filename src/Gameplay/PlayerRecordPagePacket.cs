/*
 * Write decodes Flags, Count, Time, Score, Kind and the SPlayerUlidNode list from bytes via
 * PacketCodec, and Reset delegates to the codec. UlidList is null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerRecordPagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21384u);
		public ushort Flags;
		public ushort Count;
		public uint Time;
		public uint Score;
		public byte Kind;
		public List<SPlayerUlidNode> UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
