/*
 * Write decodes Flags, Count, Time and the SPlayerMailUlidNode array from bytes via PacketCodec,
 * and Reset delegates to the codec. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerMailUlidPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20672u);
		public ushort Flags;
		public byte Count;
		public ushort Time;
		public SPlayerMailUlidNode[] MailList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
