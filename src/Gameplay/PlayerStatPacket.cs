/*
 * Write decodes Value and Kind from received bytes via PacketCodec, and Reset delegates to the
 * codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerStatPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21136u);
		public uint Value;
		public ushort Kind;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
