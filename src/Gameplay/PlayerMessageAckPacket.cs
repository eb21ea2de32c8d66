/*
 * Encodes SenderId and Kind through PacketCodec, and GetLength re-encodes and returns the size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerMessageAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20564u);
		public uint SenderId;
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
