/*
 * Encodes a signed AchieveId through PacketCodec, and GetLength re-encodes to measure the result.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAchieveAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20388u);
		public int AchieveId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
