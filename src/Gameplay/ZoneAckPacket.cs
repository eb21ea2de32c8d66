/*
 * Has no fields and an explicit empty constructor. GetData encodes it with PacketCodec, and
 * GetLength re-encodes it to measure.
 */
namespace Gameplay
{
	public sealed class ZoneAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19184u);
		public ZoneAckPacket()
			: base()
		{
		}

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
