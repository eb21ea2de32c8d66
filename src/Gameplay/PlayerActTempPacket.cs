/*
 * Write decodes ActivityId and Step from a byte array through PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is read from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerActTempPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20632u);
		public uint ActivityId;
		public ushort Step;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
