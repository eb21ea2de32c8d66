/*
 * Write decodes a ushort Count from bytes via PacketCodec, and Reset delegates to
 * PacketCodec.Reset. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerWeekRankPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20892u);
		public ushort Count;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
