/*
 * Encodes MapId, the MapFlags array and Time through PacketCodec. The three-argument constructor
 * fills these fields from values the caller passes in.
 */
namespace Gameplay
{
	public sealed class PlayerMapAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20752u);
		public uint[] MapFlags = new uint[ConstantTable.GetInt(20736u)];
		public PlayerMapAckPacket()
			: base()
		{
		}

		public PlayerMapAckPacket(uint mapId, int[] mapFlags, uint time)
			: base()
		{
			// Replaces the array the field initializer allocated, using a size taken from a
			// different ConstantTable entry.
			this.MapFlags = new uint[ConstantTable.GetInt(20740u)];
			// The cast keeps only the low 16 bits, so 70000 becomes 4464.
			this.MapId = (ushort)mapId;
			int index;
			// mapFlags must not be null, because its Length bounds the copy loop. Each negative
			// int is reinterpreted as a large uint, so -1 becomes 4294967295.
			for (index = ConstantTable.GetInt(20744u); index < mapFlags.Length; index += ConstantTable.GetInt(20748u))
			{
				this.MapFlags[index] = (uint)mapFlags[index];
			}
			this.Time = time;
			return;
		}

		public ushort MapId;
		public uint Time;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
