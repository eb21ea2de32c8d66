/*
 * Write decodes Page and Time from bytes through PacketCodec, and Reset delegates to it. MessageId
 * is fetched from ConstantTable when the type initializes.
 */
namespace Gameplay
{
	public sealed class ChatInfoPagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21124u);
		public ushort Page;
		public uint Time;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
