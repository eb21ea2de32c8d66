/*
 * Write decodes Count and Value from bytes through PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRecordCountPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21400u);
		public ushort Count;
		public uint Value;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
