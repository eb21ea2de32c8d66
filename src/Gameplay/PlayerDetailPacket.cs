/*
 * Write decodes a player's detail record (Level, Job, Power, Guild, Title and Signature) from
 * bytes through PacketCodec. Reset delegates to the codec, and MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerDetailPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20056u);
		public byte Level;
		public byte Job;
		public ushort Power;
		public string Guild;
		public ushort Title;
		public string Signature;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
