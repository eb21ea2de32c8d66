/*
 * Encodes CharId through PacketCodec, and GetLength re-encodes to count the bytes. MessageId has
 * no initializer, so it is zero until assigned.
 */
namespace Gameplay
{
	public sealed class CharCreateAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId;

		public uint CharId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
