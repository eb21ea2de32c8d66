/*
 * Write decodes Value and Kind from bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId is read from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRecordPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21184u);
		public uint Value;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
