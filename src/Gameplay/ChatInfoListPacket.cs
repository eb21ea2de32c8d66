/*
 * Write decodes a received chat page into Count, Kind, Flags and the SChatInfoNode array via
 * PacketCodec. Reset delegates to the codec, and MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class ChatInfoListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21108u);
		public byte Count;
		public byte Kind;
		public byte Flags;
		public SChatInfoNode[] ChatList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
