/*
 * Encodes GroupId through PacketCodec, and GetLength re-encodes the packet to report its byte
 * count. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerEquipGroupAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20516u);
		public uint GroupId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
