/*
 * Write decodes a ushort Page from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRankPagePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20880u);
		public ushort Page;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
