/*
 * Encodes a uint Time via PacketCodec, and GetLength re-encodes to return the size. MessageId
 * comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ServerTimeAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19312u);
		public uint Time;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
