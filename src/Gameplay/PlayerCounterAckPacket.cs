/*
 * Encodes a signed Value and a Kind byte through PacketCodec, and GetLength re-encodes to measure.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerCounterAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20400u);
		public int Value;
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
