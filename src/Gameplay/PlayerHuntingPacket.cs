/*
 * Write decodes Time, Score, Level, Kind and the SPlayerUlidNode array from received bytes via
 * PacketCodec, and Reset delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerHuntingPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20452u);
		public uint Time;
		public uint Score;
		public ushort Level;
		public byte Kind;
		public SPlayerUlidNode[] UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
