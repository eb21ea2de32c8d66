/*
 * Write decodes Rank and Score via PacketCodec, and Reset delegates to it. MessageId has no
 * initializer, so it is zero until assigned.
 */
namespace Gameplay
{
	public sealed class PlayerBasicPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId;

		public ushort Rank;

		public uint Score;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
