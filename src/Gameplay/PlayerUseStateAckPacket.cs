/*
 * Encodes Time and State through PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId is looked up in ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerUseStateAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20808u);
		public uint Time;
		public byte State;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
