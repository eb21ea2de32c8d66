/*
 * Encodes the single Kind byte through PacketCodec, and GetLength re-encodes and counts the bytes.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipHelpAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20984u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
