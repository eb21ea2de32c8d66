/*
 * Encodes Value through PacketCodec, and GetLength re-encodes and returns the length. MessageId is
 * a ConstantTable lookup.
 */
namespace Gameplay
{
	public sealed class PlayerStatAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21132u);
		public uint Value;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
