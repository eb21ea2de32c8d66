/*
 * Encodes a uint Count through PacketCodec, and GetLength encodes again and returns the length.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ZoneCountPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19164u);
		public uint Count;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
