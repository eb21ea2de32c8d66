/*
 * Encodes Kind, Count and the Name string through PacketCodec, and GetLength re-encodes to
 * measure. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRankInfoAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20856u);
		public byte Kind;
		public ushort Count;
		public string Name;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
