/*
 * Write decodes Time and a ushort ActivityId from bytes via PacketCodec, and Reset delegates to
 * the codec. MessageId comes from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerActivityPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20604u);
		public uint Time;
		public ushort ActivityId;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
