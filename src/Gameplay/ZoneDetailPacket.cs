/*
 * Write decodes ZoneId, Level, Status and the SPlayerUlidNode array from received bytes via
 * PacketCodec, and Reset delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ZoneDetailPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19176u);
		public uint ZoneId;
		public ushort Level;
		public byte Status;
		public SPlayerUlidNode[] PlayerUlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
