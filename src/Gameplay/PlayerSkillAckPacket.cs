/*
 * Encodes SkillId through PacketCodec, and GetLength encodes again to return the byte count.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerSkillAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20268u);
		public uint SkillId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
