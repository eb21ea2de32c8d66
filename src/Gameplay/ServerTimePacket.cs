/*
 * Write decodes a 64-bit Ticks value from bytes through PacketCodec, and Reset delegates to the
 * codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ServerTimePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19304u);
		public long Ticks;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
