/*
 * Maps message classes to ushort opcodes and resolves a class's opcode at runtime. The whole table
 * is built once by a static field initializer, so it is complete before ParseRecvOp's first
 * lookup, and no method here writes to it afterwards. Each value comes either from casting a C2S
 * enum member or from a static id member of another message class. Several keys share a value, so
 * an opcode does not point back to a single class.
 */
using System;
using System.Collections.Generic;
using Gameplay;

//----客户端发到服务器的消息编号
public class C2SClassManager
{
       /// <summary>
       /// Keys are exact runtime types, so a subclass or base class of a listed type finds no
       /// entry. The collection initializer calls Add for each entry, so listing a type twice
       /// throws during type initialization, and every later use of the class then fails too.
       /// Shared values are allowed: ServerLoginPacket.MessageId, PlayerFeedBackPacket.MessageId,
       /// PlayerMailUlidPacket.MessageId and C2S.EMPTY each appear under two keys. The field is
       /// public and mutable, so entries added or replaced from outside change what ParseRecvOp
       /// returns.
       /// </summary>
       public static Dictionary<Type,ushort> OpcodeByType = new Dictionary<Type,ushort> {
   
          {  typeof(LoginPacket), (ushort)C2S.LOGIN },
          {  typeof(S2CUnregisteredMessage1), S2CMessage01.ReleaseConnOpCode },
          {  typeof(S2CUnregisteredMessage2), (ushort)C2S.PING },
          {  typeof(S2CUnregisteredMessage3), S2CMessage03.OpCode },
          {  typeof(S2CUnregisteredMessage4), S2CMessage05.OpCode },
          {  typeof(ServerLoginAckPacket), ServerTimePacket.MessageId },
          {  typeof(PlayerEnterAckPacket), ServerLoginPacket.MessageId },
          {  typeof(CharSelectAckPacket), CharCreatePacket.MessageId },
          {  typeof(ZoneAckPacket), ZonePubListPacket.MessageId },
          {  typeof(ZonePubAckPacket), ZonePriListPacket.MessageId },
          {  typeof(ZonePriAckPacket), ServerLoginPacket.MessageId },
          {  typeof(ServerTimeAckPacket), ChatSendPacket.MessageId },
          {  typeof(PlayerIdListAckPacket), PlayerSimpleListPacket.MessageId },
          {  typeof(PlayerIdListPacket), PlayerFullListPacket.MessageId },
          {  typeof(PlayerLeaveAckPacket), PlayerInfoReqPacket.MessageId },
          {  typeof(PlayerInfoAckPacket), PlayerStatusReqPacket.MessageId },
          {  typeof(PlayerItemPacket), PlayerFullInfoPacket.MessageId },
          {  typeof(PlayerUpdatePacket), PlayerMoneyPacket.MessageId },
          {  typeof(PlayerTitleAckPacket), PlayerSkillPacket.MessageId },
          {  typeof(PlayerVipAckPacket), PlayerNamePacket.MessageId },
          {  typeof(PlayerSkillAckPacket), PlayerBuffPacket.MessageId },
          {  typeof(PlayerMailAckPacket), PlayerMailPacket.MessageId },
          {  typeof(PlayerRecordPageAckPacket), PlayerRecordCountPacket.MessageId },
          {  typeof(PlayerWeekRankAckPacket), PlayerSignPacket.MessageId },
          {  typeof(PlayerSignAckPacket), PlayerSignStatePacket.MessageId },
          {  typeof(ArenaEmotePacket), ArenaMutePacket.MessageId },
          {  typeof(PlayerNameAckPacket), PlayerDetailPacket.MessageId },
          {  typeof(PlayerAvatarAckPacket), PlayerTitlePacket.MessageId },
          {  typeof(PlayerMailReadAckPacket), PlayerMailReadPacket.MessageId },
          {  typeof(PlayerQuestAckPacket), PlayerQuestListPacket.MessageId },
          {  typeof(PlayerRecordCountAckPacket), PlayerRecordFlagPacket.MessageId },
          {  typeof(PlayerRecordAckPacket), PlayerRecordListPacket.MessageId },
          {  typeof(PlayerRecordListAckPacket), PlayerRecordPagePacket.MessageId },
          {  typeof(PlayerQuestAckListPacket), PlayerAchievePacket.MessageId },
          {  typeof(PlayerAchieveAckPacket), PlayerCounterPacket.MessageId },
          {  typeof(PlayerCounterAckPacket), PlayerHuntingPacket.MessageId },
          {  typeof(PlayerHuntingAckPacket), PlayerEquipPacket.MessageId },
          {  typeof(S2CUnregisteredMessage5), S2CMessage43.OpCode },
          {  typeof(PlayerActivityAckPacket), PlayerActTempPacket.MessageId },
          {  typeof(PlayerEquipAckPacket), PlayerEquipGroupPacket.MessageId },
          {  typeof(PlayerCoinAckPacket), PlayerFeedBackPacket.MessageId },
          {  typeof(PlayerMessageAckPacket), PlayerFeedBackPacket.MessageId },
          {  typeof(PlayerFeedBackAckPacket), PlayerActivityPacket.MessageId },
          {  typeof(PlayerNoticePacket), PlayerMessagePacket.MessageId },
          {  typeof(PlayerCounterListAckPacket), PlayerCounterListPacket.MessageId },
          {  typeof(PlayerGoldAckPacket), PlayerMailUlidPacket.MessageId },
          {  typeof(PlayerMapAckPacket), (ushort)C2S.EMPTY },
          {  typeof(PlayerMapStateAckPacket), PlayerMapStatePacket.MessageId },
          {  typeof(PlayerBizAckPacket), PlayerBizPacket.MessageId },
          {  typeof(PlayerUseAckPacket), PlayerUsePacket.MessageId },
          {  typeof(PlayerEquipGroupAckPacket), PlayerCoinPacket.MessageId },
          {  typeof(PlayerRankAckPacket), PlayerRankListPacket.MessageId },
          {  typeof(PlayerRankInfoAckPacket), PlayerRankInfoPacket.MessageId },
          {  typeof(PlayerUlidSetAckPacket), PlayerUlidSetPacket.MessageId },
          {  typeof(PlayerUlidAckPacket), PlayerMailUlidPacket.MessageId },
          {  typeof(PlayerUlidListAckPacket), PlayerUlidListPacket.MessageId },
          {  typeof(PlayerRankNameAckPacket), PlayerRankPagePacket.MessageId },
          {  typeof(PlayerUseStateAckPacket), PlayerRankPacket.MessageId },
          {  typeof(PlayerRankPageAckPacket), PlayerWeekRankPacket.MessageId },
          {  typeof(PlayerDiamondAckPacket), PlayerAirShipPacket.MessageId },
          {  typeof(PlayerAirShipHelpAckPacket), PlayerAirShipKillPacket.MessageId },
          {  typeof(PlayerAirShipAckPacket), PlayerAirShipHelpPacket.MessageId },
          {  typeof(PlayerAirShipKillAckPacket), PlayerAirShipStatePacket.MessageId },
          {  typeof(PlayerAirShipStateAckPacket), PlayerLinkPacket.MessageId },
          {  typeof(PlayerLinkAckPacket), PlayerPointPacket.MessageId },
          {  typeof(PlayerPointAckPacket), PlayerTokenPacket.MessageId },
          {  typeof(PlayerDetailAckPacket), PlayerAvatarPacket.MessageId },
          {  typeof(PlayerTokenAckPacket), PlayerUlidListPacket2.MessageId },
          {  typeof(PlayerEmptyAckPacket), (ushort)C2S.EMPTY },
          {  typeof(PlayerLevelAckPacket), ChatInfoListPacket.MessageId },
          {  typeof(ChatInfoAckPacket), ChatInfoPagePacket.MessageId },
          {  typeof(ZoneCountPacket), ZoneDetailPacket.MessageId },
          {  typeof(S2CUnregisteredMessage6), ZoneSmallStatePacket.MessageId },
          {  typeof(ArenaCountPacket), ArenaSlotPacket.MessageId },
          {  typeof(PlayerUlidAckPacket2), PlayerGradePacket.MessageId },
          {  typeof(PlayerStatAckPacket), PlayerStatPacket.MessageId },
          {  typeof(PlayerMoneyAckPacket), PlayerExpPacket.MessageId },
          {  typeof(PlayerExpAckPacket), PlayerVipPacket.MessageId },
          {  typeof(PlayerGradeAckPacket), PlayerScorePacket.MessageId },
          {  typeof(PlayerScoreAckPacket), PlayerRecordPacket.MessageId },
          {  typeof(ArenaStartPacket), ArenaRankPacket.MessageId },
          {  typeof(ArenaScorePacket), ArenaUlidListPacket.MessageId },
          {  typeof(ArenaBanPacket), ArenaVotePacket.MessageId },
          {  typeof(ArenaCancelPacket), ArenaItemBuyPacket.MessageId },
          {  typeof(ArenaChatPacket), ArenaSeatPacket.MessageId },
          {  typeof(ArenaRecordPacket), ArenaQueuePacket.MessageId },
          {  typeof(ArenaMoodPacket), ArenaBonusPacket.MessageId },
          {  typeof(ArenaPausePacket), ArenaNamePacket.MessageId },
          {  typeof(ArenaAbandonPacket), ArenaRematchPacket.MessageId },
          {  typeof(ArenaLeaveRoomPacket), ArenaKickPacket.MessageId },
          {  typeof(ArenaInvitePacket), ArenaRoomDetailPacket.MessageId },
          {  typeof(ArenaRewardPacket), ArenaLevelPacket.MessageId },
          {  typeof(ArenaAssistPacket), ArenaRespawnPacket.MessageId },
          {  typeof(ArenaScoreBoardPacket), ArenaWinPacket.MessageId },
          {  typeof(ArenaLoadoutPacket), ArenaSpawnPacket.MessageId },
          {  typeof(ArenaSettingsPacket), ArenaMapPacket.MessageId },
          {  typeof(ArenaDamagePacket), ArenaKillPacket.MessageId },
          {  typeof(ArenaFlagPacket), ArenaTimerPacket.MessageId },
          {  typeof(ArenaPlayerStatePacket), ArenaTeamPacket.MessageId },
          {  typeof(ArenaReconnectPacket), ArenaHealthPacket.MessageId },
          {  typeof(ArenaHeartbeatPacket), ArenaIdListPacket.MessageId },
          {  typeof(ArenaNoticePacket), ArenaSkinPacket.MessageId },
          {  typeof(ArenaRoomPacket), ArenaRoomStatePacket.MessageId },

       };
     
     /// <summary>
     /// Returns the opcode widened to int, so a mapped result lies between 0 and 65535, and any
     /// type missing from the table gets C2S.EMPTY instead. PlayerMapAckPacket and
     /// PlayerEmptyAckPacket are also mapped to C2S.EMPTY, so the result alone cannot tell those
     /// two apart from an unmapped type.
     /// </summary>
     public static int ParseRecvOp(Type type)
     {
        // Two dictionary lookups are made, one to test and one to read. A null type makes
        // ContainsKey throw ArgumentNullException and never reaches the fallback. Examples:
        // typeof(LoginPacket) yields (int)C2S.LOGIN, typeof(string) yields (int)C2S.EMPTY, and
        // typeof(ZonePriAckPacket) and typeof(PlayerEnterAckPacket) both yield
        // ServerLoginPacket.MessageId.
        return OpcodeByType.ContainsKey(type) ? OpcodeByType[type] : (int)C2S.EMPTY;
    }
}
