/*
 * Write decodes Count, Kind and an array of SPlayerInfoSimpleInfo records from bytes via
 * PacketCodec, and Reset delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerSimpleListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21480u);
		public ushort Count;
		public byte Kind;
		public SPlayerInfoSimpleInfo[] SimpleInfoList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
