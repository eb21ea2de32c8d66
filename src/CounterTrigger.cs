/*
 * Collects gameplay events such as kills, multi-kills, boss kills and damage for achievement
 * counters, either buffering them during gameplay or sending them at once. Helpers such as
 * KillUnitEvent fill the shared param buffer and pass it to AddToTempEvent. During gameplay,
 * identical events merge in tempEvent under a colon-joined key with a summed count.
 * SendEventToServer, given the battle result, turns each key back into a PlayerMapAckPacket,
 * applies it to matching local counters, queues it and sends the queue. The isSending flag routes
 * events raised during that pass to the immediate path.
 */
using System;
using System.Collections.Generic;
using Gameplay;

public class CounterTrigger
{
    /// <summary>
    /// Event ids still reported after a lost battle; when isFbWin is false,
    /// TriggerAllEventInTempDic skips every other buffered event. It is filled with KILLMONSTER
    /// when the singleton is created.
    /// </summary>
    private static Dictionary<EEventId, int> WhenFbFailedSend = new Dictionary<EEventId, int>();
    /// <summary>
    /// Shared scratch buffer that each helper resets and fills before calling AddEventCount. On the
    /// buffered path its values become part of a string key at once, so reusing it for the next
    /// event leaves queued events unchanged.
    /// </summary>
    private static int[] param = new int[6];
    private static CounterTrigger mInstance;
    private bool isSending = false;
    /// <summary>
    /// Packets rebuilt from tempEvent that matched at least one counter, waiting for
    /// SendAllEventToServer; the list is reused between batches.
    /// </summary>
    private List<PlayerMapAckPacket> tempEventsList;
    /// <summary>
    /// Pending events keyed by the event id and param values joined with colons, with the summed
    /// count as the value.
    /// </summary>
    private Dictionary<string, uint> tempEvent = new Dictionary<string, uint>();

    public static CounterTrigger Instance
    {
        get
        {
            if (mInstance == null)
            {
                // mInstance is assigned before the registrations so each handler delegate binds to
                // the new instance. mInstance is never cleared, so this block runs once and the
                // Add below cannot hit a duplicate key.
                mInstance = new CounterTrigger();
                GameFlow.GetEventCenter().Register<LocalGame.Event.OnGainFightPoint>(new LocalGame.Event.OnGainFightPoint(CounterTrigger.mInstance.OnGainFightPoint));
                GameFlow.GetEventCenter().Register<LocalGame.Event.OnOutlandFinish>(new LocalGame.Event.OnOutlandFinish(CounterTrigger.mInstance.OnOutlandFinish));
                GameFlow.GetEventCenter().Register<LocalGame.Event.OnObstacleRepaired>(new LocalGame.Event.OnObstacleRepaired(CounterTrigger.mInstance.OnObstacleRepaired));
                GameFlow.GetEventCenter().Register<LocalGame.Event.OnMainCharUseProp>(new LocalGame.Event.OnMainCharUseProp(CounterTrigger.mInstance.OnMainCharUseProp));
                GameFlow.GetEventCenter().Register<LocalGame.Event.OnBonusHorseKilled>(new LocalGame.Event.OnBonusHorseKilled(CounterTrigger.mInstance.OnBonusHorseKill));
                WhenFbFailedSend.Add(EEventId.KILLMONSTER, 1);
            }
            return mInstance;
        }
    }

    private static void ResetParamArr()
    {
        for (int i = 0; i < param.Length; i++)
        {
            param[i] = 0;
        }
    }

    /// <summary>
    /// The order matters: TriggerAllEventInTempDic fills tempEventsList from tempEvent, then
    /// SendAllEventToServer sends the packets and clears the list.
    /// </summary>
    public void SendEventToServer(bool isFbWin)
    {
        this.TriggerAllEventInTempDic(isFbWin);
        this.SendAllEventToServer();
    }

    private void SendAllEventToServer()
    {
        this.isSending = true;
        if (this.tempEventsList != null)
        {
            if (this.tempEventsList.Count > 0)
            {
                for (int i = 0; i < this.tempEventsList.Count; i++)
                {
                    NetworkDispatcher.Send(this.tempEventsList[i]);
                }
                this.tempEventsList.Clear();
            }
        }
        this.isSending = false;
    }

    /// <summary>
    /// Turns each buffered key back into a packet and adds its count to every counter whose
    /// condition the packet's flags meet. A packet is queued if any counter matched. Returns the
    /// task ids of counters whose AddCount returned true while IsAchieve holds.
    /// </summary>
    private List<uint> TriggerAllEventInTempDic(bool isFbWin)
    {
        // isSending stays true for the whole pass, so an AddEventCount call made meanwhile takes
        // the immediate path and does not add to tempEvent while it is being enumerated below.
        // Both exits clear the flag.
        this.isSending = true;
        List<uint> list = new List<uint>();
        if (this.tempEvent.Count <= 0)
        {
            this.isSending = false;
            return list;
        }
        if (this.tempEventsList == null)
        {
            this.tempEventsList = new List<PlayerMapAckPacket>();
        }
        else
        {
            this.tempEventsList.Clear();
        }
        bool flag2 = false;
        foreach (string str in this.tempEvent.Keys)
        {
            PlayerMapAckPacket item = this.ParseKeyToEvent(str, this.tempEvent[str]);
            List<CharacterCounterData.Counter> groupListByEventType = GameContext.GetCounterData().GetGroupListByEventType((EEventId) item.MapId);
            // After a lost battle only ids in WhenFbFailedSend go on. The others are skipped, then
            // removed when tempEvent is cleared, so they are neither counted nor sent.
            if (!isFbWin && !WhenFbFailedSend.ContainsKey((EEventId) item.MapId))
            {
                continue;
            }
            flag2 = false;
            if (groupListByEventType != null)
            {
                for (int i = 0; i < groupListByEventType.Count; i++)
                {
                    if (!groupListByEventType[i].Data.IsFillCondition(item.MapFlags))
                    {
                        continue;
                    }
                    flag2 = true;
                    if (groupListByEventType[i].AddCount(item.Time) && groupListByEventType[i].IsAchieve)
                    {
                        list.Add(groupListByEventType[i].TaskId);
                    }
                }
                // Events whose id has no counter group, or that meet no counter's condition, are
                // not queued and never reach the server.
                if (flag2)
                {
                    this.tempEventsList.Add(item);
                }
            }
        }
        this.tempEvent.Clear();
        this.isSending = false;
        return list;
    }

    /// <summary>
    /// Drops queued packets and buffered events without counting or sending them.
    /// </summary>
    public void ClearAllEvent()
    {
        if (this.tempEventsList != null)
        {
            this.tempEventsList.Clear();
        }
        if (this.tempEvent != null)
        {
            this.tempEvent.Clear();
        }
    }

    /// <summary>
    /// Reverses the key format of AddToTempEvent: key "id:5:2:1:7:1:0" with count 3 gives MapId
    /// from the first part, MapFlags[0] to [5] = 5, 2, 1, 7, 1, 0, and Time = 3.
    /// </summary>
    private PlayerMapAckPacket ParseKeyToEvent(string key, uint count)
    {
        PlayerMapAckPacket packet = new PlayerMapAckPacket();
        packet.Time = count;
        string[] strArray = key.Split(new char[] { ':' });
        packet.MapId = CastUtil.ParseUshort(strArray[0], 0);
        for (int i = 1; i < strArray.Length; i++)
        {
            packet.MapFlags[i - 1] = CastUtil.ParseUint(strArray[i], 0);
        }
        return packet;
    }

    public void AddEventCount(EEventId eventId, int[] param, uint count = 1)
    {
        this.AddToTempEvent(eventId, param, count);
    }

    private void AddToTempEvent(EEventId eventId, int[] param, uint count)
    {
        // Outside a battle (no gameplay), or while a batch is being processed, the event is
        // sent right away and applied to local counters.
        if ((this.isSending || (GameFlow.GetEventCenter() == null)) || (GameFlow.GetInstance().GetGamePlay() == null))
        {
            List<CharacterCounterData.Counter> groupListByEventType = GameContext.GetCounterData().GetGroupListByEventType(eventId);
            if (groupListByEventType != null)
            {
                PlayerMapAckPacket packet = new PlayerMapAckPacket((uint) eventId, param, count);
                NetworkDispatcher.Send(packet);
                for (int i = 0; i < groupListByEventType.Count; i++)
                {
                    if (!groupListByEventType[i].Data.IsFillCondition(param))
                    {
                        continue;
                    }
                    groupListByEventType[i].AddCount(count);
                }
            }
        }
        else
        {
            // The key is the numeric event id followed by each param value, joined with colons;
            // KillUnitEvent(5, 2, 1, 7, true, false) gives "id:5:2:1:7:1:0", where id is the
            // number of KILLMONSTER.
            string str = string.Empty + ((uint) eventId);
            for (int j = 0; j < param.Length; j++)
            {
                str = str + ":" + param[j];
            }
            // A repeat with the same id and params adds to the stored count, so two kills with
            // count 1 leave one entry holding 2.
            if (this.tempEvent.ContainsKey(str))
            {
                this.tempEvent[str] = this.tempEvent[str] + count;
            }
            else
            {
                this.tempEvent.Add(str, count);
            }
        }
    }

    public void KillUnitEvent(uint unitId, uint weaponType, uint killType, uint inWhichFb, bool isRage, bool isScopeOpen, uint count = 1)
    {
        // The reset comes first because some helpers set only a few slots; without it, values from
        // the previous event would carry into this key.
        ResetParamArr();
        param[0] = (int) unitId;
        param[1] = (int) weaponType;
        param[2] = (int) killType;
        param[3] = (int) inWhichFb;
        param[4] = !isRage ? 0 : 1;
        param[5] = !isScopeOpen ? 0 : 1;
        AddEventCount(EEventId.KILLMONSTER, param, count);
    }

    public void OneShotMultiKill(uint shotNumber, uint weaponType, uint inWhichFb, uint count = 1)
    {
        ResetParamArr();
        param[0] = (int) shotNumber;
        param[1] = (int) weaponType;
        // Slot 2 is written as 0 and slots 4 and 5 stay 0 from the reset, so the key keeps the
        // six-value shape.
        param[2] = 0;
        param[3] = (int) inWhichFb;
        AddEventCount(EEventId.ONESHOOTMINBESSTATE, param, count);
    }

    public void UseItemEvent(uint itemId, uint count = 1)
    {
    }

    public void FinishFBEvent(int fbId, uint count = 1)
    {
    }

    public void EarnCoinEvent(uint isOneShot, uint count = 1)
    {
    }

    public void SynEarnCoinCounter()
    {
        SynCounterGroup(EEventId.COLLECTCOIN);
    }

    public void SynUsePropCounter()
    {
        SynCounterGroup(EEventId.USEITEM);
    }

    public static void SynCounterGroup(EEventId eventId)
    {
        // Requests a CounterAV player-info update for each counter id in the group; an event id
        // with no group does nothing.
        List<CharacterCounterData.Counter> groupListByEventType = GameContext.GetCounterData().GetGroupListByEventType(eventId);
        if (groupListByEventType == null)
        {
            return;
        }
        for (int i = 0; i < groupListByEventType.Count; i++)
        {
            ChatRequester.UpdatePlayerInfo(EPlayerInfoTag.CounterAV, groupListByEventType[i].CounterId);
        }
    }

    public static void SynServerHandleCounter()
    {
        ChatRequester.UpdatePlayerInfo(EPlayerInfoTag.CounterAV, 1L);
        ChatRequester.UpdatePlayerInfo(EPlayerInfoTag.CounterAV, 2L);
    }

    public void LuckyDrawEvent(uint drawType, uint count = 1)
    {
    }

    public void GetStarInFB(uint count = 1)
    {
    }

    public void UnlockChapter(int chapterId, uint count = 1)
    {
    }

    public void HasItemWithXStar(uint starGrade, uint count = 1)
    {
    }

    public void HasItemWithXLevel(uint level, uint count = 1)
    {
    }

    public void TotalPowerEvent(uint count = 1)
    {
    }

    public void FixedBarrierEvent(uint count = 1)
    {
    }

    public void CompletedTaskNumber(uint count = 1)
    {
    }

    /// <summary>
    /// Reuses the KILLMONSTER id with only the unit slot and the fb slot 3 set; slots 1, 2, 4 and 5
    /// stay 0 from the reset.
    /// </summary>
    public void BossKilledEvent(uint bossId, uint fbId, uint count)
    {
        ResetParamArr();
        param[0] = (int) bossId;
        param[3] = (int) fbId;
        AddEventCount(EEventId.KILLMONSTER, param, count);
    }

    public void NoEndRoundEvent(uint count)
    {
    }

    public void ArmorPointAchieveX(uint count)
    {
    }

    public void BuyShellItem(uint index, uint count = 1)
    {
    }

    public void GetItem(uint uniqueId, uint count = 1)
    {
    }

    public void XLevelEquipedItem()
    {
    }

    public void XStarEquipedItem()
    {
    }

    public void EndlessFbScore(uint count)
    {
    }

    /// <summary>
    /// Damage is used as the count, so buffered hits with the same fb id and map type add up: 30
    /// then 50 leaves one entry of 80. An fb id with no outland data records nothing.
    /// </summary>
    public void DamagePerFB(int fbId, uint damage)
    {
        CSVData.OutlandData outlandDataById = CSVData.Outland.Instance.GetOutlandDataById(fbId);
        if (outlandDataById == null)
        {
            return;
        }
        ResetParamArr();
        param[0] = fbId;
        param[1] = (int) outlandDataById.MapType;
        AddEventCount(EEventId.FBPLAYERDMG, param, damage);
    }

    public void OnMainCharUseProp(int itemUniqueId)
    {
    }

    public void OnObstacleRepaired(Destroyable destroyable)
    {
        Instance.FixedBarrierEvent((uint) 1L);
    }

    public void OnOutlandFinish(int outlandId, bool succeed)
    {
    }

    public void OnGainWeapon(int level, int star)
    {
    }

    public void OnGainFightPoint(int num = 0)
    {
    }

    public void OnMainCharAddGameCoin(int gameCoin)
    {
    }

    public void OnBonusHorseKill()
    {
    }
}
