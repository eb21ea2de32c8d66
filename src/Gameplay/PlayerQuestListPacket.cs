/*
 * Write decodes Count, Time, Progress, Kind and a list of SPlayerUlidNode entries via PacketCodec,
 * and Reset delegates to the codec. UlidList has no initializer, so it is null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Gameplay
{
	public sealed class PlayerQuestListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20364u);
		public ushort Count;
		public uint Time;
		public uint Progress;
		public byte Kind;
		public List<SPlayerUlidNode> UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
