/*
 * Encodes one State byte through PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerMapStateAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20764u);
		public byte State;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
