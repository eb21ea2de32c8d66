/*
 * Write decodes Time and Kind from received bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is read from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerBizPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20780u);
		public uint Time;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
