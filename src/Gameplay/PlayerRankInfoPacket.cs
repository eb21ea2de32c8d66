/*
 * Write decodes a ushort Count from bytes through PacketCodec, and Reset delegates to the codec.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRankInfoPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20864u);
		public ushort Count;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
