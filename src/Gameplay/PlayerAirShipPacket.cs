/*
 * Write decodes Count and the SAirShipInfo block from bytes through PacketCodec, and Reset
 * delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20964u);
		public ushort Count;
		public SAirShipInfo AirShipInfo;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
