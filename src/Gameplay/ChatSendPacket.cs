/*
 * Write decodes ChannelId and the Content string from bytes via PacketCodec, and Reset hands the
 * instance to PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class ChatSendPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19324u);
		public uint ChannelId;
		public string Content;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
