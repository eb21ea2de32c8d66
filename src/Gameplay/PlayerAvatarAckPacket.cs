/*
 * Encodes the Avatar string through PacketCodec. GetLength re-encodes, so its result follows the
 * string's encoded length.
 */
namespace Gameplay
{
	public sealed class PlayerAvatarAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20088u);
		public string Avatar;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
