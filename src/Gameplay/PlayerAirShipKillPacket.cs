/*
 * Write decodes a single ushort Count via PacketCodec, and Reset delegates to the codec. MessageId
 * is taken from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipKillPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20988u);
		public ushort Count;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
