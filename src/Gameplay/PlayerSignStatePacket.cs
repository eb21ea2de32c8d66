/*
 * Holds the same Kind and Day fields as the sign packet, decoded by Write through PacketCodec, but
 * uses its own ConstantTable MessageId.
 */
namespace Gameplay
{
	public sealed class PlayerSignStatePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20924u);
		public byte Kind;
		public ushort Day;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
