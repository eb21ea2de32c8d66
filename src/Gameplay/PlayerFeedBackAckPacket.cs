/*
 * Encodes Time and Result through PacketCodec, and GetLength builds the encoding a second time to
 * return its length. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerFeedBackAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20600u);
		public uint Time;
		public ushort Result;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
