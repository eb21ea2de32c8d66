/*
 * Encodes Value, Kind and Flags through PacketCodec, and GetLength re-encodes the whole packet to
 * count its bytes. MessageId comes from ConstantTable.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerGradeAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21168u);
		public uint Value;
		public byte Kind;
		public ushort Flags;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
