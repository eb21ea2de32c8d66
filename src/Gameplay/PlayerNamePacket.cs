/*
 * Write decodes Type, Flag and the Name string from bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerNamePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19992u);
		public byte Type;
		public byte Flag;
		public string Name;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
