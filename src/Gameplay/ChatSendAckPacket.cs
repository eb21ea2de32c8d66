/*
 * Encodes ChannelId and MessageIndex with PacketCodec, and GetLength returns the size of a fresh
 * encoding. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ChatSendAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19352u);
		public uint ChannelId;
		public uint MessageIndex;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
