/*
 * Encodes one quest's QuestId, Progress, State, Kind and Flag through PacketCodec, and GetLength
 * re-encodes the packet to count the bytes. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerQuestAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20332u);
		public ushort QuestId;
		public uint Progress;
		public byte State;
		public byte Kind;
		public byte Flag;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
