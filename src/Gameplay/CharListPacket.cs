/*
 * Write decodes a byte array into Count and the SCharListNode array via PacketCodec. Reset
 * delegates to PacketCodec.Reset, and MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class CharListPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19372u);
		public byte Count;
		public SCharListNode[] CharList;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
