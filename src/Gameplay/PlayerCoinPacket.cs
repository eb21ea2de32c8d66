/*
 * Write decodes Amount and Kind from bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is a ConstantTable lookup done once.
 */
namespace Gameplay
{
	public sealed class PlayerCoinPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20520u);
		public uint Amount;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
