/*
 * Encodes PlayerId, Reason and the SClientInfoNode block through PacketCodec. ClientInfo starts at
 * its default value, and GetLength re-encodes to count the bytes.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class PlayerLeaveAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19528u);
		public uint PlayerId;
		public uint Reason;
		public SClientInfoNode ClientInfo = default(SClientInfoNode);

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
