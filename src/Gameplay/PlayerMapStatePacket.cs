/*
 * Write decodes State and MapId from bytes via PacketCodec, and Reset delegates to the codec.
 * MessageId is looked up in ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerMapStatePacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20768u);
		public byte State;
		public ushort MapId;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
