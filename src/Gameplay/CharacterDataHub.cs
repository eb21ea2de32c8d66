using System;
using System.Collections.Generic;
using System.Reflection;
using CSVData;
using UnityEngine;
using Gameplay;

namespace Gameplay{
    public sealed partial class CharacterDataHub : ObClassBase{

        
        public uint CharacterCid;

        private InventoryData mInventoryMgr = new InventoryData();
        private EquipStore mEquipStoreMgr = new EquipStore();
        private ResetTimer mResetTimer = new ResetTimer();
        private ItemFilterCache mItemFilterCache = new ItemFilterCache();
        private FriendData mFriendMgr = new FriendData();
        private PurchaseController mPurchaseController = new PurchaseController();
        private PKRankCache mPKRankCache = new PKRankCache();
        private WeekNoEndRankCache mWeekNoEndRankCache = new WeekNoEndRankCache();
        private LootData mLootMgr = new LootData();
        private DayRankManager mDayRankMgr = new DayRankManager();
        private DungeonData mDungeonMgr = new DungeonData();
        private TowerData mTowerMgr = new TowerData();
        private EquipmentData mEquipmentMgr = new EquipmentData();

        /// <summary>
        /// Achievement and quest lookups here are what counter completion uses to mark entries
        /// ready.
        /// </summary>
        private CharacterAchieveData mAchieveMgr = new CharacterAchieveData();

        /// <summary>
        /// Counters of every kind share this single store, so a counter id stays unique across
        /// achievements, quests and activities.
        /// </summary>
        private CharacterCounterData mCounterMgr = new CharacterCounterData();
        
        private CharacterQuestData mQuestMgr = new CharacterQuestData();

        private PurchaseRecord mPurchaseRecord = new PurchaseRecord();
		private CharacterMailData mMailMgr = new CharacterMailData();
		private GiftData mGiftMgr = new GiftData();
		private CharacterCDKeyData mCDKeyMgr = new CharacterCDKeyData();
		private DayShopData mDayShopMgr = new DayShopData();
		private ArenaTeamData mArenaTeamMgr = new ArenaTeamData();
		private AirShipManager mAirShipMgr = new AirShipManager();
		private BizShopManage mBizShopMgr = new BizShopManage();
		private OtherPlayerInfoCache mOtherPlayerInfoCache = new OtherPlayerInfoCache();
        private CharacterChatData mCharacterChat = new CharacterChatData();
        private CharacterSignInData mCharacterSignInData = new CharacterSignInData();
        private CharacterArenaData mArenaMgr = new CharacterArenaData();
        private CharacterMacenaryData mMacenaryDataMgr = new CharacterMacenaryData();
		private CharacterUseState mCharacterUserState = new CharacterUseState();
        private CharacterBizShopData mCharacterBizShopData = new CharacterBizShopData();
        private CharacterImageData mImageData = new CharacterImageData();
		private CharacterPvpData mCharacterPVPData = new CharacterPvpData();

		/// <summary>
		/// InitData runs after every field initializer above, so all stores exist by the time it is
		/// called.
		/// </summary>
		public CharacterDataHub(){

			InitData();
		}

        /// <summary>
        /// The hub of the character now playing (GameContext keeps it).
        /// </summary>
        public static CharacterDataHub Instance { get { return GameContext.GetInstance(); } }

        private SPlayerInfoBase mBaseInfo = new SPlayerInfoBase();
        private SPlayerInfoBaseEx mBaseInfoEx;
        private Dictionary<ushort, SPlayerInfoOutStateNode> mOutStates = new Dictionary<ushort, SPlayerInfoOutStateNode>();
        private List<SPlayerInfoAirShipHelpNode> mHelpRequests = new List<SPlayerInfoAirShipHelpNode>();
        private List<SPlayerInfoAirShipHelpNode> mNewHelpRequests = new List<SPlayerInfoAirShipHelpNode>();
        private byte mAirShipHelpCount;
        private Action mRobRevengeFound;
        private Dictionary<ushort, SPlayerInfoTagStateNode> mTagStates = new Dictionary<ushort, SPlayerInfoTagStateNode>();

        /// <summary>
        /// VIP level as the server last sent it.
        /// </summary>
        public byte VLevel;

        /// <summary>
        /// Zone the player last chose on the login screen.
        /// </summary>
        public uint lastZoneId;

        /// <summary>
        /// 1 while the energy gift rule of the rank lists is on; the rank cells switch it.
        /// </summary>
        public int g_EnergyRule;

        /// <summary>
        /// 1 while the player shows the VIP info to others (the server's mIsShowVipInfo).
        /// </summary>
        public int ShowVipInfo { get { return mBaseInfoEx.mIsShowVipInfo; } set { mBaseInfoEx.mIsShowVipInfo = (byte)value; } }

        /// <summary>
        /// The player-info section the hunting mode reports its exit under.
        /// </summary>
        public EPlayerInfoTag playerInfoTag = EPlayerInfoTag.E_PlayerInfoTag_HuntingInfo;

        /// <summary>
        /// Sets up the stores that need each other.
        /// </summary>
        private void InitData()
        {
            mInventoryMgr.Equips = mEquipStoreMgr;
            mQuestMgr.Init();
            mCharacterChat.Init();
            mBizShopMgr.Init();
            mCDKeyMgr.Init();
            mCharacterPVPData.Init();
            RegisterReplies();
        }

        /// <summary>
        /// Shows the changed data on the hall when it is open.
        /// </summary>
        private void RefreshHall()
        {
            GameHallWindow hall = BehaviourLocator<GameHallWindow, UISystem.GameHallBhvr>.GetInstance();
            if (hall != null && this == Instance)
            {
                hall.Refresh();
            }
        }

        private static bool mRepliesRegistered;

        /// <summary>
        /// Registers, once, the replies whose data this hub keeps: a coin family's new amount
        /// (Kind the family, Amount the value) and the mood line the server took (Title).
        /// </summary>
        private static void RegisterReplies()
        {
            if (mRepliesRegistered)
            {
                return;
            }
            mRepliesRegistered = true;
            NetworkDispatcher.GetInstance().Register<PlayerCoinPacket>(p => { if (Instance != null) Instance.UpdateCoin((byte)p.Kind, p.Amount); });
            NetworkDispatcher.GetInstance().Register<PlayerTitlePacket>(p => { if (Instance != null) Instance.MoodMsg = p.Title; });
        }

        /// <summary>
        /// The store of a given type, for GameContext&lt;T&gt;.
        /// </summary>
        public object GetStore(Type type)
        {
            foreach (FieldInfo field in typeof(CharacterDataHub).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.FieldType == type)
                {
                    return field.GetValue(this);
                }
            }
            return null;
        }

        /// <summary>
        /// Advances the stores that count time; GameContext calls this every frame.
        /// </summary>
        public void Tick()
        {
            mQuestMgr.Tick();
            mCharacterChat.Tick();
            mCDKeyMgr.Tick();
            mArenaMgr.Tick();
            mCharacterPVPData.Tick();
        }

        // ---- who the character is ----

        public uint Cid { get { return CharacterCid; } }
        public uint CharID { get { return Cid; } }

        public string CharacterName { get { return mInventoryMgr.Nickname; } }
        public string CharName { get { return CharacterName; } }

        public int GetVipLevel() { return VLevel; }

        /// <summary>
        /// The server's number of an outland type; EOutlandType holds the server's values.
        /// </summary>
        public int GetServerOutlandType(EOutlandType type) { return (int)type; }
        public bool IsVip { get { return VLevel > 0; } }
        public bool VipIsOpen { get { return IsVip; } }

        public uint GetLevel() { return (uint)mInventoryMgr.Level; }
        public int GetCurUnlockHeroLevel() { return mInventoryMgr.Level; }

        /// <summary>
        /// Military rank experience and arena rank experience, from the extended base info.
        /// </summary>
        public uint MilitaryExp { get { return mBaseInfoEx.mGradeValue; } }
        public uint PvpExp { get { return mBaseInfoEx.mRankValue; } }

        /// <summary>
        /// Best endless-mode result.
        /// </summary>
        public uint GetNoEndMaxKill() { return mBaseInfo.mNoEndMaxKill; }

        /// <summary>
        /// Icon of the head the character wears.
        /// </summary>
        public string GetHeadShow()
        {
            EquipItem head = mEquipStoreMgr.GetItemByPos(EEquipPos.E_EquipPos_Head);
            return head != null && head.ItemBase != null ? head.ItemBase.Icon : string.Empty;
        }

        /// <summary>
        /// Coins the character holds.
        /// </summary>
        public uint GetCoinCount() { return mInventoryMgr.Coin; }

        /// <summary>
        /// Icon of the head frame the character wears.
        /// </summary>
        public string GetFrameShow()
        {
            EquipItem frame = mEquipStoreMgr.GetItemByPos(EEquipPos.E_EquipPos_Frame);
            return frame != null && frame.ItemBase != null ? frame.ItemBase.Icon : string.Empty;
        }

        /// <summary>
        /// Amount the character holds of one coin family (money, coins, energy...).
        /// </summary>
        public uint GetCoin(ECoinFamily family)
        {
            return (int)family < mInventoryMgr.AttributeValues.Length ? mInventoryMgr.AttributeValues[(int)family] : 0;
        }

        /// <summary>
        /// Attack: the combat power of the worn main and deputy weapons.
        /// </summary>
        public uint GetAttack()
        {
            return WornPower(EEquipPos.EEP_WEAPON) + WornPower(EEquipPos.EEP_DEPUTY_WEAPON);
        }

        /// <summary>
        /// Defence: the combat power of the worn helmet and armour.
        /// </summary>
        public uint GetDefense()
        {
            return WornPower(EEquipPos.EEquipPos_Cap) + WornPower(EEquipPos.EEquipPos_Shape);
        }

        private uint WornPower(EEquipPos pos)
        {
            EquipItem item = GetOnEquipItemByPos(pos);
            return item != null ? item.GetCombatPower() : 0;
        }

        /// <summary>
        /// Players asking to be friends, for the hall's red tip.
        /// </summary>
        public int FriendApplicantCount { get { return mFriendMgr.Applicants.Count; } }

        /// <summary>
        /// The mood line the player shows to others.
        /// </summary>
        public string MoodMsg { get { return mBaseInfoEx.mMoodMsg; } set { mBaseInfoEx.mMoodMsg = value; } }

        // ---- stores ----

        public InventoryData PlayerData { get { return mInventoryMgr; } }
        public InventoryData GetAvatarData() { return mInventoryMgr; }
        public EquipStore GetEquips() { return mEquipStoreMgr; }
        public EquipStore GetWearData() { return mEquipStoreMgr; }
        public ResetTimer GetResetTimer() { return mResetTimer; }
        public CharacterQuestData GetQuest() { return mQuestMgr; }
        public CharacterCounterData GetCounters() { return mCounterMgr; }
        public CharacterBizShopData GetBizShop() { return mCharacterBizShopData; }
        public CharacterSignInData GetSignIn() { return mCharacterSignInData; }
        public BizShopManage GetBizShopManage() { return mBizShopMgr; }
        public CharacterChatData GetChat() { return mCharacterChat; }
        public CharacterPvpData GetPvp() { return mCharacterPVPData; }
        public OtherPlayerInfoCache GetOtherPlayers() { return mOtherPlayerInfoCache; }
        public PurchaseController GetPurchase() { return mPurchaseController; }

        /// <summary>
        /// The hub itself keeps the rank and friend state the rank cells read.
        /// </summary>
        public CharacterDataHub GetSeverDataContainer() { return this; }

        // ---- items and equipment ----

        public EquipItem GetOnEquipItemByPos(EEquipPos pos) { return mEquipStoreMgr.GetItemByPos(pos); }
        public EquipItem GetEquipments(EEquipPos pos) { return GetOnEquipItemByPos(pos); }
        public EquipItem getSlot(EEquipPos pos) { return GetOnEquipItemByPos(pos); }
        public EquipItem GetEquipedAbstractEquipByPos(EEquipPos pos) { return GetOnEquipItemByPos(pos); }

        /// <summary>
        /// True when the item at a bag position is worn.
        /// </summary>
        public bool IsWornAtBagPos(int bagPos)
        {
            EquipItem item = mEquipStoreMgr.GetItemByBagPos(bagPos);
            return item != null && item.EquipPos != 0;
        }

        public EquipItem FindItemByTypeId(uint itemTypeId) { return mEquipStoreMgr.FindItemByTypeId(itemTypeId); }

        /// <summary>
        /// The first owned item of an equipment order, for a slot the player left empty.
        /// </summary>
        public EquipItem GetDefaultSockByPos(EEquipOrder order)
        {
            List<EquipItem> items = mEquipStoreMgr.GetItemsByOrder(order);
            return items.Count > 0 ? items[0] : null;
        }

        /// <summary>
        /// The owned special armor piece of a ULid, or null.
        /// </summary>
        public EquipItem GetInspireByPoInfo(uint ulid) { return mEquipStoreMgr.GetItem(ulid); }

        /// <summary>
        /// Puts an owned special armor piece into a slot.
        /// </summary>
        public void ChangeInspire(uint ulid, EEquipPos pos)
        {
            EquipItem item = mEquipStoreMgr.GetItem(ulid);
            if (item != null)
            {
                ChatRequester.WearEquip(item.BagPos, pos);
            }
        }

        /// <summary>
        /// Wears again in the helmet (EEquipPos_Cap) or armour (EEquipPos_Shape) slot the first
        /// owned helmet or cuirass that is not worn, after the special piece there was put away.
        /// </summary>
        public void ClicWear(EEquipPos pos)
        {
            EEquipOrder[] orders;
            if (pos == EEquipPos.EEquipPos_Cap)
            {
                orders = new EEquipOrder[] { EEquipOrder.E_EquipOrder_HelmetAttack, EEquipOrder.E_EquipOrder_HelmetDef };
            }
            else if (pos == EEquipPos.EEquipPos_Shape)
            {
                orders = new EEquipOrder[] { EEquipOrder.E_EquipOrder_CuirassAttack, EEquipOrder.E_EquipOrder_CuirassDef };
            }
            else
            {
                return;
            }
            foreach (EEquipOrder order in orders)
            {
                foreach (EquipItem item in mEquipStoreMgr.GetItemsByOrder(order))
                {
                    if (item.EquipPos == 0)
                    {
                        ChatRequester.WearEquip(item.BagPos, pos);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The mercenary of a pet position was taken off: it is marked so at once, so its skills
        /// stop counting for the character before the server's update comes.
        /// </summary>
        public void CharacterSecondarySkillSet(EEquipPos pos)
        {
            EquipItem mercenary = GetOnEquipItemByPos(pos);
            if (mercenary != null)
            {
                mercenary.EquipPos = (uint)EEquipPos.Equip_Unknow;
            }
        }

        /// <summary>
        /// Table id of the image (skin) the character shows.
        /// </summary>
        public uint CurrentImageTid
        {
            get
            {
                EquipItem image = GetOnEquipItemByPos(EEquipPos.EEP_IMAGE);
                return image != null ? image.ItemTypeId : 0;
            }
        }

        public List<EquipItem> GetMePKHeadDataList() { return mEquipStoreMgr.GetItemsByOrder(EEquipOrder.E_EquipOrder_Head); }
        public List<EquipItem> GetMePKBorderDataList() { return mEquipStoreMgr.GetItemsByOrder(EEquipOrder.E_EquipOrder_Frame); }
        public List<EquipItem> GetImageIcomData() { return mEquipStoreMgr.GetItemsByOrder(EEquipOrder.E_EquipOrder_Image); }

        /// <summary>
        /// Takes used items out of the bag as soon as their use is reported to the server.
        /// </summary>
        public void AddItemUse(uint itemTypeId, uint count)
        {
            mEquipStoreMgr.ChangeCount(ItemTypeUtil.ItemTypeToULId(itemTypeId, 0, 0), -(int)count);
        }

        /// <summary>
        /// Time left before a time-limited item expires, in the reset timer's unit.
        /// </summary>
        public string GetItemTimeMessage(EquipItem item) { return mResetTimer.GetItemCD(item); }
        public ResetTimer.TimeType Unit { get { return mResetTimer.Unit; } }

        // ---- shop ----

        public EBuyType BuyType { get { return mPurchaseController.BuyType; } set { mPurchaseController.BuyType = value; } }
        public bool IsReachMaxBuyNum(int index) { return mBizShopMgr.IsReachMaxBuyNum(index); }
        public bool IsMonyShort(int money) { return mBizShopMgr.IsMonyShort(money); }
        public bool IsCoinShort(int coin) { return mBizShopMgr.IsCoinShort(coin); }
        public bool IsFeatsShort(int feats) { return mBizShopMgr.IsFeatsShort(feats); }

        /// <summary>
        /// Buys shop goods. With check set, a currency the player is short of stops the purchase
        /// (the Is*Short checks prompt the player); otherwise the request goes to the server.
        /// </summary>
        public bool RequestBuyGoods(BaseData.ShopBuyParam param, bool check)
        {
            if (check)
            {
                int price = (int)(param.Price * param.Count);
                if ((param.CurrencyType == ECoinFamily.CashMoney && IsMonyShort(price))
                    || (param.CurrencyType == ECoinFamily.GameMoney && IsCoinShort(price))
                    || (param.CurrencyType == ECoinFamily.ActiveMoney && IsFeatsShort(price)))
                {
                    return false;
                }
            }
            ChatRequester.RequestBuyItem(param.ShopItemId, param.Count);
            return true;
        }
        public CharacterBizShopData.BizShopActData GetActBizItemByIndex(uint index) { return mCharacterBizShopData.GetActBizItemByIndex(index); }

        // ---- sign-in ----

        public bool IsSumSignInAvailable(uint days) { return mCharacterSignInData.IsSumSignInAvailable(days); }
        public bool IsSumSignGotten(int day) { return mCharacterSignInData.IsSumSignGotten(day); }
        public bool IsMonthSignGotten(int day) { return mCharacterSignInData.IsMonthSignGotten(day); }

        // ---- quests, achievements, counters ----

        public CharacterCounterData.Counter GetCounterData(uint counterId) { return mCounterMgr.GetCounterData(counterId); }
        public void ResetCounter(uint counterId) { mCounterMgr.ResetCounter(counterId); }
        public CharacterAchieveData.Achieve GetAchieveData(uint achieveId) { return mAchieveMgr.GetAchieveData(achieveId); }
        public uint GetAchieveScore() { return mAchieveMgr.GetAchieveScore(); }
        public CharacterQuestData.Quest GetTaskById(uint questId) { return mQuestMgr.GetTaskById(questId); }
        public CharacterQuestData.ActivityTempNode GetActTempNode(uint questId) { return mQuestMgr.GetActTempNode(questId); }
        public void AddToActivitySendQueue(CharacterQuestData.Quest quest) { mQuestMgr.AddToActivitySendQueue(quest); }

        /// <summary>
        /// A reward is got when either the achievement or the quest store has it marked.
        /// </summary>
        public bool IsRewardGot(uint rewardId) { return mAchieveMgr.IsRewardGot(rewardId) || mQuestMgr.IsRewardGot(rewardId); }

        /// <summary>
        /// Activity points gathered so far.
        /// </summary>
        public uint HadTotalScore { get { return mBaseInfo.mActivity; } }

        // ---- player-info tags ----

        /// <summary>
        /// The value of a player-info tag, 0 when the server has not set it.
        /// </summary>
        public uint GetTagState(EPlayerInfoTag tag)
        {
            SPlayerInfoTagStateNode node;
            return mTagStates.TryGetValue((ushort)tag, out node) ? node.mStateValue : 0;
        }

        public void SetTagState(EPlayerInfoTag tag, uint value)
        {
            SPlayerInfoTagStateNode node = new SPlayerInfoTagStateNode();
            node.mTag = (ushort)tag;
            node.mStateValue = value;
            mTagStates[node.mTag] = node;
        }

        /// <summary>
        /// Marks the newbie guide and the newbie outland as done.
        /// </summary>
        public void ResetNewbieState()
        {
            SetTagState(EPlayerInfoTag.NewbieGuide, 1);
            SetTagState(EPlayerInfoTag.NewbieOutland, 1);
        }

        // ---- outlands ----

        /// <summary>
        /// Highest outland id the character has a state for among the outlands of a map type.
        /// </summary>
        public int GetUnlockOutlandIdByMapType(EOutlandType mapType)
        {
            int max = 0;
            foreach (ushort id in mOutStates.Keys)
            {
                OutlandData data = Outland.Instance.GetOutlandDataById(id);
                if (data != null && data.MapType == mapType && id > max)
                {
                    max = id;
                }
            }
            return max;
        }

        /// <summary>
        /// Star bits of an outland; bit i marks star i as owned.
        /// </summary>
        public byte GetOutlandStarBits(int outlandId)
        {
            SPlayerInfoOutStateNode state;
            return mOutStates.TryGetValue((ushort)outlandId, out state) ? state.mStar : (byte)0;
        }

        public int GetOutlandType3NodeStars(int outlandId)
        {
            int stars = 0;
            for (byte bits = GetOutlandStarBits(outlandId); bits != 0; bits >>= 1)
            {
                stars += bits & 1;
            }
            return stars;
        }

        public int TrapFinishedStarsCount(int outlandId) { return GetOutlandType3NodeStars(outlandId); }

        public bool IsOutlandType3NodeCompletedById(uint outlandId) { return GetOutlandType3NodeStars((int)outlandId) > 0; }

        /// <summary>
        /// Stars owned over all outlands of a map type.
        /// </summary>
        public int GetCurrentNode3Star(EOutlandType mapType)
        {
            int stars = 0;
            foreach (ushort id in mOutStates.Keys)
            {
                OutlandData data = Outland.Instance.GetOutlandDataById(id);
                if (data != null && data.MapType == mapType)
                {
                    stars += GetOutlandType3NodeStars(id);
                }
            }
            return stars;
        }

        /// <summary>
        /// Times the character entered an outland today.
        /// </summary>
        public int OutlandCompleteTimes(int outlandId)
        {
            SPlayerInfoOutStateNode state;
            return mOutStates.TryGetValue((ushort)outlandId, out state) ? state.mDayEnterCount : 0;
        }

        /// <summary>
        /// True when the character may sweep an outland many times at once: a VIP may.
        /// </summary>
        public bool ReachLimit { get { return IsVip; } }

        /// <summary>
        /// How the outland the character entered last ended for its three mercenaries.
        /// </summary>
        public class LastOutlandState
        {
            public int OutlandId;
            public bool MercenaryAlive1;
            public bool MercenaryAlive2;
            public bool MercenaryAlive3;
        }

        /// <summary>
        /// The state of the outland entered last (the latest mEnterLast): a mercenary lived when
        /// it has blood left. All false with outland 0 before any outland.
        /// </summary>
        public LastOutlandState GetLastOutlandState()
        {
            LastOutlandState result = new LastOutlandState();
            bool found = false;
            uint lastEnter = 0;
            foreach (SPlayerInfoOutStateNode state in mOutStates.Values)
            {
                if (!found || state.mEnterLast > lastEnter)
                {
                    found = true;
                    lastEnter = state.mEnterLast;
                    result.OutlandId = state.mOutlandId;
                    result.MercenaryAlive1 = state.mPet1Blood > 0;
                    result.MercenaryAlive2 = state.mPet2Blood > 0;
                    result.MercenaryAlive3 = state.mPet3Blood > 0;
                }
            }
            return result;
        }

        // ---- other players ----

        /// <summary>
        /// What is known of another player; a placeholder with FullCid 0 until the server has sent it.
        /// </summary>
        public BaseData.PlayerFullInfo GetPlayerFullInfo(uint cid) { return mOtherPlayerInfoCache.GetOrAdd(cid); }
        public BaseData.PlayerFullInfo GetPlayerInfo(uint cid) { return mOtherPlayerInfoCache.GetPlayerInfo(cid); }

        /// <summary>
        /// Asks the server for a player's full info; handler runs with the cid when it has come.
        /// </summary>
        public void RequestOtherPlayerFullInfo(uint cid, BaseData.OtherInfoCallbakCmd.Handler handler) { mOtherPlayerInfoCache.Request(cid, handler); }
        public void RequestFullInfo(uint cid) { RequestOtherPlayerFullInfo(cid, null); }

        /// <summary>
        /// The known info of a player, asking the server for it (and calling handler later) when it
        /// is not known yet.
        /// </summary>
        public BaseData.PlayerFullInfo GetOtherPlayerInfo(uint cid, BaseData.OtherInfoCallbakCmd.Handler handler)
        {
            BaseData.PlayerFullInfo info = mOtherPlayerInfoCache.GetPlayerInfo(cid);
            if (info == null)
            {
                mOtherPlayerInfoCache.Request(cid, handler);
            }
            return info;
        }

        public BaseData.PlayerFullInfo GetCharInfo(uint cid, BaseData.OtherInfoCallbakCmd.Handler handler) { return GetOtherPlayerInfo(cid, handler); }
        public BaseData.PlayerFullInfo GetFriendProperty(uint cid, BaseData.OtherInfoCallbakCmd.Handler handler) { return GetOtherPlayerInfo(cid, handler); }

        /// <summary>
        /// True when the player is known; otherwise the info is asked for and the chat fills in the
        /// name and VIP level when it comes.
        /// </summary>
        public bool isContainsCid(uint cid) { return GetOtherPlayerInfo(cid, null) != null; }

        /// <summary>
        /// Name of a player (the character's own for its cid); empty while it is being asked for.
        /// </summary>
        public string getNameByCid(uint cid)
        {
            if (cid == Cid)
            {
                return CharacterName;
            }
            BaseData.PlayerFullInfo info = GetOtherPlayerInfo(cid, null);
            return info != null ? info.mCName : string.Empty;
        }

        /// <summary>
        /// VIP level of a player (the character's own for its cid); 0 while it is being asked for.
        /// </summary>
        public byte GetVipLevelByCid(uint cid)
        {
            if (cid == Cid)
            {
                return VLevel;
            }
            BaseData.PlayerFullInfo info = GetOtherPlayerInfo(cid, null);
            return info != null ? info.mVLevel : (byte)0;
        }

        /// <summary>
        /// The arena store's handler for a loaded enemy.
        /// </summary>
        public void OnOtherFullInfoCallBack(uint cid) { mArenaMgr.OnOtherFullInfoCallBack(cid); }

        // ---- friends ----

        public Dictionary<uint, BaseData.FriendInfo> GetFriends() { return mFriendMgr.Friends; }
        public Dictionary<uint, BaseData.FriendInfo> GetRankDict() { return GetFriends(); }
        public bool IsFriend(uint cid) { return mFriendMgr.Friends.ContainsKey(cid); }

        /// <summary>
        /// Drops the player from the friends and the players asking, on this side only (the caller
        /// has sent its request).
        /// </summary>
        public void DeleteFriend(uint cid)
        {
            mFriendMgr.Applicants.Remove(cid);
            mFriendMgr.Friends.Remove(cid);
        }

        /// <summary>
        /// Energy gifts sent today, and energy received today.
        /// </summary>
        public int SendEnergyToday { get { return mFriendMgr.SendEnergyToday; } }
        public int EnergyToday { get { return mFriendMgr.GetEnergyToday; } }

        // ---- chat ----

        public ulong GetLastMsgIndex(EChatType chatType) { return mCharacterChat.GetLastMsgIndex(chatType); }
        public List<CharacterChatData.Message> nullNameMessageList { get { return mCharacterChat.nullNameMessageList; } }
        public List<CharacterChatData.Message> nullVIPLevelMessageList { get { return mCharacterChat.nullVIPLevelMessageList; } }
        public void RegisterChatItemCommand(CharacterChatData.chatItemCommond cmd) { mCharacterChat.RegisterChatItemCommand(cmd); }
        public void RegisterChatItemCommonCommand(CharacterChatData.chatItemCommond cmd) { mCharacterChat.RegisterChatItemCommonCommand(cmd); }
        public void RegisterVipLevelChatCommand(CharacterChatData.chatItemVipLevelCommond cmd) { mCharacterChat.RegisterVipLevelChatCommand(cmd); }

        // ---- airship help ----

        /// <summary>
        /// Airship help requests from the full player info, and those that came after it.
        /// </summary>
        public List<SPlayerInfoAirShipHelpNode> GetHelpRequests() { return mHelpRequests; }
        public List<SPlayerInfoAirShipHelpNode> GetNewHelpRequests() { return mNewHelpRequests; }
        public void RemoveHelpRequest(uint cid) { mHelpRequests.RemoveAll(n => n.mCid == cid); }
        public void RemoveNewHelpRequest(uint cid) { mNewHelpRequests.RemoveAll(n => n.mCid == cid); }

        /// <summary>
        /// Airship helps the character gave today.
        /// </summary>
        public int AirShipHelpCount { get { return mAirShipHelpCount; } }

        /// <summary>
        /// Asks the server for the airship of a loot record's robber; onFound runs when the server
        /// sends it.
        /// </summary>
        public void RobRevenge(ulong recordIndex, Action onFound)
        {
            mRobRevengeFound = onFound;
            ChatRequester.RequestRobRevenge(recordIndex);
        }

        /// <summary>
        /// The airship to take revenge on has come.
        /// </summary>
        public void OnRobRevengeFound()
        {
            Action onFound = mRobRevengeFound;
            mRobRevengeFound = null;
            if (onFound != null)
            {
                onFound();
            }
        }

        // ---- pvp ----

        public List<PvpPlayerInfo> inviteList { get { return mCharacterPVPData.inviteList; } }

        // ---- what the server sends ----

        /// <summary>
        /// Takes the full player info the server sends after entering the game, section by section.
        /// </summary>
        public void UpdateFullInfo(PlayerFullInfoPacket info)
        {
            if (info.BaseInfo != null)
            {
                mBaseInfo = info.BaseInfo;
                mInventoryMgr.Nickname = mBaseInfo.mCname;
                for (int i = 0; i < mBaseInfo.mCoin.Length && i < mInventoryMgr.AttributeValues.Length; i++)
                {
                    mInventoryMgr.AttributeValues[i] = mBaseInfo.mCoin[i];
                }
            }
            mBaseInfoEx = info.BaseInfoEx;
            if (info.TagStateInfo.mList != null)
            {
                foreach (SPlayerInfoTagStateNode node in info.TagStateInfo.mList)
                {
                    mTagStates[node.mTag] = node;
                }
            }
            if (info.CoinInfo != null)
            {
                UpdateCoin(info.CoinInfo.mTag, info.CoinInfo.mValue);
            }
            if (info.ItemInfo != null)
            {
                mEquipStoreMgr.UpdateData(info.ItemInfo, false);
            }
            mEquipStoreMgr.UpdateData(info.EquipInfo, false);
            if (info.MapStateInfo != null && info.MapStateInfo.mList != null)
            {
                foreach (SPlayerInfoOutStateNode node in info.MapStateInfo.mList)
                {
                    mOutStates[node.mOutlandId] = node;
                }
            }
            if (info.QuestInfo.mList != null)
            {
                foreach (SPlayerInfoQuestNode node in info.QuestInfo.mList)
                {
                    mQuestMgr.UpdateData(node);
                }
            }
            if (info.ActTempInfo.mList != null)
            {
                foreach (SPlayerInfoActTempNode node in info.ActTempInfo.mList)
                {
                    mQuestMgr.UpdateData(node);
                }
            }
            if (info.ActivityInfo.mList != null)
            {
                foreach (SPlayerInfoActivityNode node in info.ActivityInfo.mList)
                {
                    mQuestMgr.UpdateData(node);
                }
            }
            if (info.AchieveInfo.mList != null)
            {
                foreach (SPlayerInfoAchieveNode node in info.AchieveInfo.mList)
                {
                    mAchieveMgr.UpdateData(node);
                }
            }
            // The counters after the quests and achievements, so a full counter's own finish (CharacterCounterData) comes after theirs and their tips see the change.
            if (info.CounterInfo.mList != null)
            {
                foreach (SPlayerInfoCounterNode node in info.CounterInfo.mList)
                {
                    mCounterMgr.UpdateData(node);
                    if (node.mCounterType == (byte)ETaskType.ETT_AchieveTask)
                    {
                        mAchieveMgr.UpdateData(node);
                    }
                }
            }
            if (info.SignInData != null)
            {
                mCharacterSignInData.UpdateSignInData(info.SignInData);
            }
            mFriendMgr.UpdateData(info.RecallFriendInfo);
            if (info.PendingFriendInfo != null)
            {
                mFriendMgr.UpdateData(info.PendingFriendInfo);
            }
            mFriendMgr.UpdateData(info.AcceptedFriendInfo);
            mFriendMgr.UpdateData(info.BlockFriendInfo);
            if (info.AirShipHelpInfo != null)
            {
                mAirShipHelpCount = info.AirShipHelpInfo.mHelpCountSelf;
                mHelpRequests.Clear();
                mNewHelpRequests.Clear();
                if (info.AirShipHelpInfo.mList != null)
                {
                    mHelpRequests.AddRange(info.AirShipHelpInfo.mList);
                }
            }
            mAirShipMgr.UpdateData(info.AirShipInfo, info.AirShipKillInfo);
            if (info.BizStateInfo != null)
            {
                mBizShopMgr.SetDayBuyInfo(info.BizStateInfo, false);
            }
            mArenaMgr.HandleArenaRankInfo(info.ArenaPlayerInfo);
            mArenaMgr.HandleBattleRecords(info.ArenaRecordSet);
            RefreshHall();
        }

        /// <summary>
        /// Sets one coin family's amount.
        /// </summary>
        public void UpdateCoin(byte coinFamily, uint value)
        {
            if (coinFamily < mInventoryMgr.AttributeValues.Length)
            {
                mInventoryMgr.AttributeValues[coinFamily] = value;
            }
            RefreshHall();
        }

        /// <summary>
        /// Takes the level and experience the server sends.
        /// </summary>
        public void UpdateLevel(ushort level, uint exp)
        {
            int lastLevel = mInventoryMgr.Level;
            mInventoryMgr.Level = level;
            mInventoryMgr.Experience = exp;
            RefreshHall();
            if (lastLevel > 0 && level > lastLevel)
            {
                BehaviourLocator<LevelUpWindow, UISystem.LevelUpBhvr>.GetInstance().ShowLevelUp(lastLevel, level);
            }
        }


    }

}
