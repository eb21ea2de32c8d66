/*
 * Has no data fields. GetData returns its PacketCodec encoding, and GetLength returns the length
 * of a second encoding.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipKillAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20996u);

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
