/*
 * Encodes Signature, Level, Power and Guild through PacketCodec. GetLength re-encodes, so the
 * encoded lengths of the two strings set its result. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerDetailAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20068u);
		public string Signature;
		public byte Level;
		public ushort Power;
		public string Guild;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
