/*
 * Write decodes a ushort Slot from bytes through PacketCodec, and Reset delegates to the codec.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerEquipPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20464u);
		public ushort Slot;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
