/*
 * Write decodes GroupId, Count, Kind and the SPlayerUlidNode array from bytes via PacketCodec, and
 * Reset delegates to PacketCodec.Reset. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerEquipGroupPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20508u);
		public uint GroupId;
		public ushort Count;
		public byte Kind;
		public SPlayerUlidNode[] UlidList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
