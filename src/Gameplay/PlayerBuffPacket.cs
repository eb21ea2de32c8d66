/*
 * Write decodes BuffId and a ushort Time from bytes through PacketCodec, and Reset delegates to
 * the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerBuffPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20292u);
		public uint BuffId;
		public ushort Time;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
