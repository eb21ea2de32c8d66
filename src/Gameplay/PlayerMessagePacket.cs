/*
 * Write decodes SenderId, the Content string and Channel from received bytes through PacketCodec,
 * and Reset delegates to PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerMessagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20556u);
		public uint SenderId;
		public string Content;
		public ushort Channel;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
