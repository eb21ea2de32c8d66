/*
 * Write decodes Job from bytes via PacketCodec, Reset delegates to PacketCodec.Reset, and
 * MessageId is read from ConstantTable.
 */
namespace Gameplay
{
	public sealed class CharCreatePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19400u);
		public ushort Job;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
