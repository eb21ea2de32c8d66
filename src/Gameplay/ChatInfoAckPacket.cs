/*
 * Encodes one chat entry (kind, sender id, name, level, text and time) through PacketCodec.
 * GetLength builds the full encoding again just to return its length.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class ChatInfoAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21120u);
		public byte Kind;
		public uint Cid;
		public string Name;
		public byte Level;
		public string Content;
		public uint Time;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
