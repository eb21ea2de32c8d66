/*
 * Encoded packet with no data fields. MessageId has no initializer, so it is zero until assigned.
 */
namespace Gameplay
{
	public sealed class PlayerStatusAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
