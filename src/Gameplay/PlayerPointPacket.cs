/*
 * Write decodes a 32-bit Value and Kind from bytes through PacketCodec, and Reset delegates to the
 * codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerPointPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21028u);
		public uint Value;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
