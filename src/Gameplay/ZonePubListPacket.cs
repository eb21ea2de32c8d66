/*
 * Write decodes Count and the SZoneListPubNode array from bytes through PacketCodec, and Reset
 * delegates to PacketCodec.Reset. MessageId comes from ConstantTable.
 */
using Gameplay;

namespace Gameplay
{
	public sealed class ZonePubListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19212u);
		public ushort Count;
		public SZoneListPubNode[] ZoneList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
