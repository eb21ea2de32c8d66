/*
 * Write decodes the Title string and Id from bytes via PacketCodec, and Reset delegates to the
 * codec. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerTitlePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20096u);
		public string Title;
		public ushort Id;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
