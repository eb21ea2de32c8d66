/*
 * Write decodes Level and Days from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId comes from a ConstantTable lookup.
 */
namespace Gameplay
{
	public sealed class PlayerVipPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19972u);
		public byte Level;
		public ushort Days;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
