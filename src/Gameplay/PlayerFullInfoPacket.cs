/*
 * Write hands a received byte array to PacketCodec.Decode, which targets this packet's fields.
 * These are the scalar Count and Flags plus one block per area of player state: base and extended
 * info, items, equipment and equipment groups, coins, map, buff, tag, business and use states,
 * day, value and week ranks, sign-in data and four friend-info blocks. The rest are messages,
 * counters, quests, achievements and stat achievements, mail, feedback, activities, world-boss
 * rank, airship, airship kill and help data, arena player info and records, and hunting. Reset
 * delegates to PacketCodec.Reset.
 */
using System;

namespace Gameplay
{
	public sealed class PlayerFullInfoPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19852u);
		public byte Count;
		public ushort Flags;
		public SPlayerInfoBase BaseInfo;
		public SPlayerInfoBaseEx BaseInfoEx;
		public SPlayerInfoItem ItemInfo;
		public SPlayerInfoEquip EquipInfo;
		public SPlayerInfoCoin CoinInfo;
		public SPlayerInfoMapState MapStateInfo;
		public SPlayerInfoBuff BuffInfo;
		public SPlayerInfoTagState TagStateInfo;
		public SPlayerInfoDayRank DayRankInfo;
		public SPlayerInfoValRank ValRankInfo;
		public SPlayerInfoSignInData SignInData;
		public SPlayerInfoRFriend RecallFriendInfo;
		public SPlayerInfoBFriend BlockFriendInfo;
		public SPlayerInfoPFriend PendingFriendInfo;
		public SPlayerInfoAFriend AcceptedFriendInfo;
		public SPlayerInfoRankValue RankValueInfo;
		public SPlayerInfoRankWeek RankWeekInfo;
		public SPlayerInfoMessage MessageInfo;
		public SPlayerInfoCounter CounterInfo;
		public SPlayerInfoQuest QuestInfo;
		public SPlayerInfoAchieve AchieveInfo;
		public SPlayerInfoStatAchieve StatAchieveInfo;
		public SPlayerInfoMail MailInfo;
		public SPlayerInfoFeedBack FeedBackInfo;
		public SPlayerInfoActivity ActivityInfo;
		public SPlayerInfoActTemp ActTempInfo;
		public SPlayerInfoWBossRankInfo WorldBossRankInfo;
		public SPlayerInfoAirShip AirShipInfo;
		public SPlayerInfoAirShipKillInfo AirShipKillInfo;
		public SPlayerInfoAirShipHelp AirShipHelpInfo;
		public SPlayerInfoBizState BizStateInfo;
		public SPlayerInfoUseState UseStateInfo;
		public SArenaPlayerInfo ArenaPlayerInfo;
		public SArenaRecordSet ArenaRecordSet;
		public SPlayerInfoHunting HuntingInfo;
		public SPlayerInfoEquipGroup EquipGroupInfo;

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
