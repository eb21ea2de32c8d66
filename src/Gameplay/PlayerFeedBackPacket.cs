/*
 * Write decodes the Content string, Time and Kind from bytes through PacketCodec, and Reset
 * delegates to the codec. MessageId is fetched from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerFeedBackPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20592u);
		public string Content;
		public uint Time;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
