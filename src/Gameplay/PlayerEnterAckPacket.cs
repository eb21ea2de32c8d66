/*
 * Encodes PlayerId, the SClientInfoNode block, PlayerName and Level through PacketCodec.
 * ClientInfo starts at default(SClientInfoNode), and GetLength re-encodes to count the bytes.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerEnterAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19464u);
		public uint PlayerId;
		public SClientInfoNode ClientInfo = default(SClientInfoNode);
		public string PlayerName;
		public uint Level;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
