/*
 * Maps each server opcode to the message type that decodes it plus two flags, and answers
 * per-opcode questions when a request times out. ProtocolRegistry is a static dictionary built
 * once when the class is first used. IsNeedDisconn and IsFront read its second and third fields,
 * and fall back to true and false for opcodes it lacks. GetTimeOut picks a timeout from
 * ConstantTable by opcode without consulting the registry. ProcessTimeOut looks up the registered
 * type and calls a named static function on it through FieldsOpUtil; when that call returns false,
 * it shows a reconnect dialog and disconnects.
 */
using System.Collections.Generic;
using UnityEngine;
using Network;
using UISystem;
using Gameplay;

/// <summary>
/// The registry initializer reads every message class's opcode field, so those fields, and the
/// ConstantTable values behind them, must be readable on first use of this class. A repeated key
/// makes the collection initializer's Dictionary.Add throw, and the class then fails to initialize.
/// Because the opcode fields are static and not readonly, changing one after the registry is built
/// does not move the existing entry.
/// </summary>
public class S2CClassManager
{
    /// <summary>
    /// A holder with public, writable fields. ProtocolRegistry stores the message type in First,
    /// the disconnect flag in Second and the front flag in Third. Any code that holds an entry can
    /// change its flags at run time, and IsNeedDisconn and IsFront would see the change.
    /// </summary>
    public class Tuple3<T1, T2, T3>
    {
        public T1 First;
        public T2 Second;
        public T3 Third;

        /// <summary>
        /// The arguments are stored as given, with no null check. An entry whose First is null
        /// would reach FieldsOpUtil.CallStaticFun in ProcessTimeOut unchanged.
        /// </summary>
        public Tuple3(T1 first, T2 second, T3 third)
        {
            this.First = first;
            this.Second = second;
            this.Third = third;
        }
    };


    // protocol  class-type  need-disc  is-front
    public static Dictionary<ushort, Tuple3<System.Type, bool, bool> > ProtocolRegistry =
        new Dictionary<ushort, Tuple3<System.Type, bool, bool>>()
    {
        { Gameplay.S2CMessage01.ReleaseConnOpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage01), true, false)},
        { Gameplay.S2CMessage02.OpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage02), true, false)},
        { Gameplay.S2CMessage03.OpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage03), true, false)},
        { Gameplay.S2CMessage04.OpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage04), true, false)},
        { Gameplay.S2CMessage05.OpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage05), true, false)},
        { Gameplay.ServerTimePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ServerTimePacket), true, false)},
        { Gameplay.ZonePubListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ZonePubListPacket), true, false)},
        { Gameplay.ChatSendPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ChatSendPacket), true, false)},
        { Gameplay.ZonePriListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ZonePriListPacket), true, false)},
        { Gameplay.ServerLoginPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ServerLoginPacket), true, false)},
        { Gameplay.CharCreatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.CharCreatePacket), true, false)},
        { Gameplay.CharRenamePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.CharRenamePacket), true, false)},
        { Gameplay.PlayerSimpleListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerSimpleListPacket), true, false)},
        { Gameplay.PlayerFullListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerFullListPacket), true, false)},
        { Gameplay.PlayerInfoReqPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerInfoReqPacket), true, false)},
        { Gameplay.PlayerStatusReqPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerStatusReqPacket), true, false)},
        { Gameplay.PlayerFullInfoPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerFullInfoPacket), true, false)},
        { Gameplay.PlayerExpPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerExpPacket), true, false)},
        { Gameplay.PlayerVipPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerVipPacket), true, false)},
        { Gameplay.PlayerMailReadPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMailReadPacket), true, false)},
        { Gameplay.PlayerRecordListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRecordListPacket), true, false)},
        { Gameplay.PlayerRecordPagePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRecordPagePacket), true, false)},
        { Gameplay.PlayerUlidListPacket2.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerUlidListPacket2), true, false)},
        { Gameplay.PlayerQuestListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerQuestListPacket), true, false)},
        { Gameplay.PlayerRecordFlagPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRecordFlagPacket), true, false)},
        { Gameplay.PlayerAchievePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAchievePacket), true, false)},
        { Gameplay.PlayerCounterPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerCounterPacket), true, false)},
        { Gameplay.PlayerHuntingPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerHuntingPacket), true, false)},
        { Gameplay.PlayerEquipPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerEquipPacket), true, false)},
        { Gameplay.PlayerNamePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerNamePacket), true, false)},
        { Gameplay.PlayerDetailPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerDetailPacket), true, false)},
        { Gameplay.PlayerTitlePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerTitlePacket), true, false)},
        { Gameplay.PlayerAvatarPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAvatarPacket), true, false)},
        { Gameplay.PlayerSkillPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerSkillPacket), true, false)},
        { Gameplay.PlayerBuffPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerBuffPacket), true, false)},
        { Gameplay.PlayerMailPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMailPacket), true, false)},
        { Gameplay.PlayerRecordCountPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRecordCountPacket), true, false)},
        { Gameplay.PlayerSignPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerSignPacket), true, false)},
        { Gameplay.PlayerSignStatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerSignStatePacket), true, false)},
        { Gameplay.ArenaMutePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaMutePacket), true, false)},
        { Gameplay.PlayerMoneyPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMoneyPacket), true, false)},
        { Gameplay.PlayerActTempPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerActTempPacket), true, false)},
        { Gameplay.S2CMessage43.OpCode, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.S2CMessage43), true, false)},
        { Gameplay.PlayerEquipGroupPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerEquipGroupPacket), true, false)},
        { Gameplay.PlayerFeedBackPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerFeedBackPacket), true, false)},
        { Gameplay.PlayerActivityPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerActivityPacket), true, false)},
        { Gameplay.PlayerCounterListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerCounterListPacket), true, false)},
        { Gameplay.PlayerMessagePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMessagePacket), true, false)},
        { Gameplay.PlayerMapPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMapPacket), true, false)},
        { Gameplay.PlayerMapStatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMapStatePacket), true, false)},
        { Gameplay.PlayerBizPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerBizPacket), true, false)},
        { Gameplay.PlayerUsePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerUsePacket), true, false)},
        { Gameplay.PlayerCoinPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerCoinPacket), true, false)},
        { Gameplay.PlayerRankListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRankListPacket), true, false)},
        { Gameplay.PlayerRankInfoPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRankInfoPacket), true, false)},
        { Gameplay.PlayerUlidSetPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerUlidSetPacket), true, false)},
        { Gameplay.PlayerMailUlidPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerMailUlidPacket), true, false)},
        { Gameplay.PlayerUlidListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerUlidListPacket), true, false)},
        { Gameplay.PlayerRankPagePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRankPagePacket), true, false)},
        { Gameplay.PlayerRankPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRankPacket), true, false)},
        { Gameplay.PlayerWeekRankPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerWeekRankPacket), true, false)},
        { Gameplay.PlayerAirShipPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAirShipPacket), true, false)},
        { Gameplay.PlayerAirShipKillPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAirShipKillPacket), true, false)},
        { Gameplay.PlayerAirShipHelpPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAirShipHelpPacket), true, false)},
        { Gameplay.PlayerAirShipStatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerAirShipStatePacket), true, false)},
        { Gameplay.PlayerLinkPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerLinkPacket), true, false)},
        { Gameplay.PlayerPointPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerPointPacket), true, false)},
        { Gameplay.PlayerTokenPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerTokenPacket), true, false)},
        { Gameplay.ChatInfoListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ChatInfoListPacket), true, false)},
        { Gameplay.ChatInfoPagePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ChatInfoPagePacket), true, false)},
        { Gameplay.ZoneSmallStatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ZoneSmallStatePacket), true, false)},
        { Gameplay.ZoneDetailPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ZoneDetailPacket), true, false)},
        { Gameplay.ArenaSlotPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaSlotPacket), true, false)},
        { Gameplay.PlayerGradePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerGradePacket), true, false)},
        { Gameplay.PlayerStatPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerStatPacket), true, false)},
        { Gameplay.PlayerScorePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerScorePacket), true, false)},
        { Gameplay.PlayerRecordPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.PlayerRecordPacket), true, false)},
        { Gameplay.ArenaRankPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaRankPacket), true, false)},
        { Gameplay.ArenaUlidListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaUlidListPacket), true, false)},
        { Gameplay.ArenaVotePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaVotePacket), true, false)},
        { Gameplay.ArenaPlayerListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaPlayerListPacket), true, false)},
        { Gameplay.ArenaJoinPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaJoinPacket), true, false)},
        { Gameplay.ArenaItemBuyPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaItemBuyPacket), true, false)},
        { Gameplay.ArenaSeatPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaSeatPacket), true, false)},
        { Gameplay.ArenaQueuePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaQueuePacket), true, false)},
        { Gameplay.ArenaBonusPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaBonusPacket), true, false)},
        { Gameplay.ArenaNamePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaNamePacket), true, false)},
        { Gameplay.ArenaRematchPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaRematchPacket), true, false)},
        { Gameplay.ArenaKickPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaKickPacket), true, false)},
        { Gameplay.ArenaRoomDetailPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaRoomDetailPacket), true, false)},
        { Gameplay.ArenaLevelPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaLevelPacket), true, false)},
        { Gameplay.ArenaRespawnPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaRespawnPacket), true, false)},
        { Gameplay.ArenaWinPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaWinPacket), true, false)},
        { Gameplay.ArenaSpawnPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaSpawnPacket), true, false)},
        { Gameplay.ArenaMapPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaMapPacket), true, false)},
        { Gameplay.ArenaKillPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaKillPacket), true, false)},
        { Gameplay.ArenaTimerPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaTimerPacket), true, false)},
        { Gameplay.ArenaTeamPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaTeamPacket), true, false)},
        { Gameplay.ArenaHealthPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaHealthPacket), true, false)},
        { Gameplay.ArenaIdListPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaIdListPacket), true, false)},
        { Gameplay.ArenaSkinPacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaSkinPacket), true, false)},
        { Gameplay.ArenaRoomStatePacket.MessageId, new Tuple3<System.Type, bool, bool>(typeof(Gameplay.ArenaRoomStatePacket), true, false)},
    };

    /// <summary>
    /// The checks run in order and the first match wins, so an opcode of 0 takes the first branch
    /// even if a message id also equals 0. An opcode that is not in ProtocolRegistry still gets a
    /// timeout, the default one.
    /// </summary>
    public static float GetTimeOut(ushort op)
    {
        // The value 0 has its own entry and is checked before any message id.
        if (op == 0)
        {
            return ConstantTable.GetFloat(18080);
        }
        else if (op == Gameplay.PlayerAvatarPacket.MessageId)
        {
            // Only PlayerAvatarPacket uses this constant.
            return ConstantTable.GetFloat(18084);
        }
        else if (op == Gameplay.ChatInfoListPacket.MessageId || op == Gameplay.ArenaIdListPacket.MessageId)
        {
            // ChatInfoListPacket and ArenaIdListPacket share this one timeout constant, so
            // changing it affects both.
            return ConstantTable.GetFloat(18088);
        }
        // The default applies to every other opcode, registered or not.
        return ConstantTable.GetFloat(18092);
    }

    /// <summary>
    /// Returns the Second flag of the registry entry. Every entry listed in the table sets Second
    /// to true, and unknown opcodes also return true, so as the table stands the result is true for
    /// any opcode.
    /// </summary>
    public static bool IsNeedDisconn(ushort op)
    {
        if (ProtocolRegistry.ContainsKey(op))
        {
            // The indexer cannot throw KeyNotFoundException here, because ContainsKey has just
            // confirmed the key. This is a second dictionary lookup of the same key.
            return ProtocolRegistry[op].Second;
        }
        // An opcode missing from the registry is treated as needing a disconnect.
        return true;
    }

    /// <summary>
    /// Returns the Third flag of the registry entry. Every entry listed in the table sets Third to
    /// false, and unknown opcodes also return false, so as the table stands the result is false for
    /// any opcode.
    /// </summary>
    public static bool IsFront(ushort op)
    {
        if (ProtocolRegistry.ContainsKey(op))
        {
            return ProtocolRegistry[op].Third;
        }
        // An opcode missing from the registry is treated as not front.
        return false;
    }

    /// <summary>
    /// Handles a timed-out request for op. Its default for unknown opcodes is the opposite of
    /// IsNeedDisconn's: it only logs and returns, with no dialog and no disconnect, even though
    /// IsNeedDisconn reports true for that same opcode.
    /// </summary>
    public static void ProcessTimeOut(ushort op)
    {
        if (!ProtocolRegistry.ContainsKey(op))
        {
            // The numeric opcode is appended to the message so the log shows which key was
            // missing.
            Debug.LogError("not found mgr record: " + op);
            // Returning here leaves the connection open.
            return;
        }

        // 超时tip
        bool onfun = FieldsOpUtil.CallStaticFun(ProtocolRegistry[op].First
            , ProtocolDefine.TimeOutTipFuncName
            , new object[] { });
        // CallStaticFun receives the registered type, the name held in
        // ProtocolDefine.TimeOutTipFuncName and an empty argument array. A true result ends
        // handling here; only a false result leads to the dialog and the disconnect below.
        if (!onfun)
        {
            // The login behaviour may be absent from the locator, so it is fetched and tested
            // rather than assumed.
            var behaviour = BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance();
            // The null check only skips the dialog; the disconnect after this block runs either
            // way.
            if (null != behaviour)
            {
                // Shows the reconnect message before the connection is dropped.
                behaviour.ShowDailog(StaticText.TextType.RECONNECT_INFO_MSG, true, 1);
            }
            // Runs whenever the type's tip call returned false, whether or not a dialog was shown,
            // and passes R_TIMEOUT as the reason.
            NetworkDispatcher.Instance().Disconnect(Network.DisconncetType.R_TIMEOUT);
        }
    }
}
