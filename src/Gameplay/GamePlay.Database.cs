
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
    }
}
