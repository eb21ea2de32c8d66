/*
 * Write decodes Exp and Level from received bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerExpPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19960u);
		public uint Exp;
		public ushort Level;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
