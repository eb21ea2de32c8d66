/*
 * Encodes one Kind byte with PacketCodec, and GetLength repeats the encoding to return its size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerAirShipStateAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21008u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
