/*
 * Encodes Index through PacketCodec, and GetLength re-encodes. MessageId has no initializer, so it
 * is zero until assigned.
 */
using System;

namespace Gameplay
{
	public sealed class ChatRecvAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId;

		public uint Index;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
