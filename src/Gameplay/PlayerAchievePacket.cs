/*
 * Write decodes a ushort AchieveId from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId is a ConstantTable lookup.
 */
namespace Gameplay
{
	public sealed class PlayerAchievePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20380u);
		public ushort AchieveId;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
