/*
 * Encodes the Name string through PacketCodec. GetLength re-encodes, so its result depends on the
 * encoded length of Name.
 */
namespace Gameplay
{
	public sealed class PlayerRankNameAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20876u);
		public string Name;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
