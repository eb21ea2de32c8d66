/*
 * Write decodes Count, Kind and an array of SPlayerInfoFullInfo records from bytes via
 * PacketCodec, and Reset delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerFullListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21540u);
		public ushort Count;
		public byte Kind;
		public SPlayerInfoFullInfo[] FullInfoList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
