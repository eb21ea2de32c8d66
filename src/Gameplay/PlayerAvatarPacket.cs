/*
 * Write decodes the Avatar string and the Frame number from bytes through PacketCodec, and Reset
 * delegates to the codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAvatarPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20076u);
		public string Avatar;
		public ushort Frame;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
