
namespace Gameplay
{
    /// <summary>
    /// Per-session cache of boss, equipment slot and AI performer data. The arrays have fixed sizes
    /// of 3, 24 and 11 and start with null entries.
    /// </summary>
    public sealed class GamePlayDbCache : ObClassBase
    {
        /// <summary>
        /// The cached boss
        /// </summary>
        public BossCache Boss;

        /// <summary>
        /// Whether a boss is present
        /// </summary>
        public bool isBossPresent;

        /// <summary>
        /// The main equipment slots
        /// </summary>
        public EquipSlotData[] EquipSlots = new EquipSlotData[3];

        /// <summary>
        /// The sub equipment slots
        /// </summary>
        public EquipSlotData[] SubEquipSlots = new EquipSlotData[24];

        /// <summary>
        /// The AI performers
        /// </summary>
        public GameAI.AIPerformer.PerformerEntry[] AIPerformers = new GameAI.AIPerformer.PerformerEntry[11];

        /// <summary>
        /// The ranking opponent of a performance compare, and whether the player wins the duel.
        /// </summary>
        public CSVData.RankRobotData RankingConfig;

        public bool PerformResult;

        /// <summary>
        /// The positions of the player's three mercenaries, with their weapons and armours.
        /// </summary>
        private static readonly EEquipPos[] MercenaryPos = { EEquipPos.PetPos1, EEquipPos.PetPos2, EEquipPos.PetPos3 };
        private static readonly EEquipPos[] MercenaryWeaponPos = { EEquipPos.E_EquipPos_Pet01WMain, EEquipPos.E_EquipPos_Pet02WMain, EEquipPos.E_EquipPos_Pet03WMain };
        private static readonly EEquipPos[] MercenaryArmorPos = { EEquipPos.E_EquipPos_Pet01Armor, EEquipPos.E_EquipPos_Pet02Armor, EEquipPos.E_EquipPos_Pet03Armor };

        /// <summary>
        /// The player's mercenary slots (EquipSlots) and the enemy's (SubEquipSlots), under the
        /// names the mercenaries, their weapons and the pawns read them by.
        /// </summary>
        public EquipSlotData[] m_playerMercenaryPlayDataList { get { return EquipSlots; } }
        public EquipSlotData[] ZhuLiDBCacheGroup { get { return EquipSlots; } }
        public EquipSlotData[] MercenarySkillInfoList { get { return EquipSlots; } }
        public EquipSlotData[] m_enemyMercenaryPlayDataList { get { return SubEquipSlots; } }
        public EquipSlotData[] BuddyZhuliDBCacheGroup { get { return SubEquipSlots; } }
        public EquipSlotData[] MercenarySkillInfo { get { return SubEquipSlots; } }

        /// <summary>
        /// The enemy player, whose drops are its weapons.
        /// </summary>
        public BossCache MercenaryData { get { return Boss; } }
        public BossCache PetDBCache { get { return Boss; } }

        public GameAI.AIPerformer.PerformerEntry[] ManhunterDBCacheGroup { get { return AIPerformers; } }

        /// <summary>
        /// Copies the player's mercenary slots for the battle: each mercenary the player wears,
        /// with the weapon and the armour worn for it.
        /// </summary>
        public void Init(GameBase.GamePlay gamePlay)
        {
            InventoryData player = GameContext.GetInstance().GetAvatarData();
            object outland = gamePlay.OutlandInfo.GetOutlandID();
            for (int i = 0; i < EquipSlots.Length; i++)
            {
                EquipmentItem mercenary = player.GetEquipByPos(MercenaryPos[i], outland) as EquipmentItem;
                if (mercenary == null)
                {
                    EquipSlots[i] = null;
                    continue;
                }
                EquipSlotData slot = new EquipSlotData();
                slot.SlotPosition = MercenaryPos[i];
                slot.MercenaryType = GameAI.AIMercenary.AIMercenaryType.PlayerMercenary01 + i;
                slot.Equipment = mercenary;
                slot.PrimaryAffix = player.GetEquipByPos(MercenaryWeaponPos[i], outland);
                slot.SecondaryAffix = player.GetEquipByPos(MercenaryArmorPos[i], outland);
                EquipSlots[i] = slot;
            }
        }
    }

    /// <summary>
    /// Cached data for one boss. BossName starts as an empty string, not null, so it can be
    /// formatted directly into goal text.
    /// </summary>
    public sealed class BossCache : ObClassBase
    {
        public int BossId;

        public LootMonsterCsv.LootMonsterData LootData;
        
        public string BossName = string.Empty;
        
        /// <summary>
        /// Holds at most 10 drops, and the entries start as null.
        /// </summary>
        public EquipItem[] Drops = new EquipItem[10];

        /// <summary>
        /// Defaults to 1 unless it is set.
        /// </summary>
        public float SpawnDelay = 1f;

        /// <summary>
        /// True once the cache holds an enemy player.
        /// </summary>
        public bool ActiveEnemyPlayer()
        {
            return BossId != 0;
        }

        public bool HasMercenaryData() { return ActiveEnemyPlayer(); }

        /// <summary>
        /// True when the enemy carries at least one item.
        /// </summary>
        public bool HasEquippedData()
        {
            return System.Array.Exists(Drops, item => item != null);
        }
    }

    /// <summary>
    /// One equipment slot with its item and up to three affixes. Any of them may be null.
    /// </summary>
    public sealed class EquipSlotData : ObClassBase
    {
        public EEquipPos SlotPosition;

        public EquipmentItem Equipment;

        public EquipItem PrimaryAffix;

        public EquipItem SecondaryAffix;

        public EquipItem TertiaryAffix;

        /// <summary>
        /// The kind of mercenary the slot's mercenary fights as.
        /// </summary>
        public GameAI.AIMercenary.AIMercenaryType MercenaryType;

        public EquipmentItem SkillProperty { get { return Equipment; } }

        public bool HasMercenary()
        {
            return Equipment != null;
        }

        public bool IsExist() { return HasMercenary(); }
        public bool HasSkillItem() { return HasMercenary(); }

        public bool HasWeapon()
        {
            return PrimaryAffix != null;
        }

        /// <summary>
        /// True when the mercenary can take the field: it is there with its weapon and armour.
        /// </summary>
        public bool ActiveMercenary()
        {
            return HasMercenary() && HasWeapon() && SecondaryAffix != null;
        }
    }
}
