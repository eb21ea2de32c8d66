/*
 * Write decodes Count from bytes via PacketCodec, and Reset delegates to PacketCodec.Reset.
 * MessageId is fetched once from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipStatePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21000u);
		public ushort Count;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
