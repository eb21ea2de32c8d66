using UnityEngine;
using Gameplay;

namespace Gameplay{
    public sealed partial class CharacterDataHub : ObClassBase{

        
        public uint LastUpdateTick;

        private InventoryData mInventoryMgr = new InventoryData();
        private EquipStore mEquipStoreMgr = new EquipStore();
        private ResetTimer mResetTimer = new ResetTimer();
        private ItemFilterCache mItemFilterCache = new ItemFilterCache();
        private FriendData mFriendMgr = new FriendData();
        private PurchaseController mPurchaseController = new PurchaseController();
        private PKRankCache mPKRankCache = new PKRankCache();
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


    }

}
