/*
 * Encodes Count, Flags and several update blocks through PacketCodec. The blocks cover item gain
 * and use, tag state, airship, rank and mood messages, and config. Each block field gets an
 * initial value at construction, through default or new, and GetLength re-encodes the whole packet
 * to count the bytes.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerUpdatePacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19900u);
		public byte Count;
		public ushort Flags;
		public SPlayerUpdateItemGet ItemGetUpdate = default(SPlayerUpdateItemGet);
		public SPlayerUpdateItemUse ItemUseUpdate = default(SPlayerUpdateItemUse);
		public SPlayerInfoTagStateNode TagStateUpdate = default(SPlayerInfoTagStateNode);
		public SPlayerUpdateAirShip AirShipUpdate = new SPlayerUpdateAirShip();
		public SPlayerUpdateRankMsg RankMsgUpdate = new SPlayerUpdateRankMsg();
		public SPlayerUpdateMoodMsg MoodMsgUpdate = new SPlayerUpdateMoodMsg();
		public SPlayerUpdateConfig ConfigUpdate = default(SPlayerUpdateConfig);

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
