/*
 * Encodes Type, Flag and Name through PacketCodec. A private Reserved value is also set from
 * ConstantTable at construction, and GetLength re-encodes to measure.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerNameAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20036u);
		private int Reserved = ConstantTable.GetInt(20032u);
		public byte Type;
		public byte Flag;
		public string Name;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
