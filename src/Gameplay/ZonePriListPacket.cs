/*
 * Write decodes a signed short Count and the SZoneListPriNode array via PacketCodec, and Reset
 * delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ZonePriListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19272u);
		public short Count;
		public SZoneListPriNode[] ZoneList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
