/*
 * Encodes PlayerId and Power through PacketCodec, and GetLength re-encodes to return the byte
 * count. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerInfoAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19556u);
		public uint PlayerId;
		public uint Power;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
