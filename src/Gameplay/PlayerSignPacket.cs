/*
 * Write decodes Kind and a ushort Day from bytes via PacketCodec, and Reset delegates to the
 * codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerSignPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20908u);
		public byte Kind;
		public ushort Day;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
