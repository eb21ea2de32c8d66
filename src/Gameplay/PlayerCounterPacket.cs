/*
 * Write decodes Kind, a signed Value and Id from bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerCounterPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20392u);
		public byte Kind;
		public int Value;
		public ushort Id;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
