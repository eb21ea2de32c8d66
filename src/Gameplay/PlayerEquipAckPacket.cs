/*
 * Encodes EquipId through PacketCodec, and GetLength encodes again and returns the length.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerEquipAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20472u);
		public uint EquipId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
