/*
 * Encodes Count and a 64-bit ItemId via PacketCodec, and GetLength re-encodes to measure.
 * MessageId is a ConstantTable lookup.
 */
namespace Gameplay
{
	public sealed class PlayerItemPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19572u);
		public byte Count;
		public ulong ItemId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
