using UnityEngine;
using CSVData;
namespace Gameplay
{
    /// <summary>
    /// Per-level outland settings. Luck starts at 0, and the skip-guide, passed and revived flags
    /// start false.
    /// </summary>
    public sealed class OutlandLevelData : ObClassBase
    {
        private int mOutlandId;
        private EOutlandType mOutlandType;
        private uint mMainCid;
        private SecureInt mLucky = SecureInt.FromInt(0);
        private int mDifficulty;
        private bool mIsAutoFight;
        private bool mIsAutoCast;
        private bool mIsSkipGuide = false;
        private SecureUInt mExtraReward;
        private bool mIsPassed = false;
        public UnityEngine.AudioClip[] Clips;
        private bool mIsRevived = false;
        private int mLevelCount;
        private bool mIsAutoPickup = false;
        private bool mIsCanDrop = false;

        /// <summary>
        /// Determine whether items are picked up automatically
        /// </summary>
        public bool IsAutoPickup
        {
            // Auto pickup is off by default.
            get { return this.mIsAutoPickup; }
            set { this.mIsAutoPickup = value; }
        }

        /// <summary>
        /// Whether the player can drop
        /// </summary>
        public bool IsCanDrop
        {
            // Dropping is off by default.
            get { return this.mIsCanDrop; }
            set { this.mIsCanDrop = value; }
        }

        private SecureInt mOutlandStep = SecureInt.FromInt(0);
        private ModeType mMode;
        private int mResurrectionCount;
        private bool mMonsterCanAttackPlayer = true;
        private bool mTransferOpen;
        private bool mIsAutoMaxHp;

        /// <summary>
        /// Id of the level (its row in the outland table).
        /// </summary>
        public int OutlandID
        {
            get { return mOutlandId; }
        }

        /// <summary>
        /// Sets the level and its mode, the outland table's MapType of its row.
        /// </summary>
        public void SetOutlandID(int outlandId)
        {
            mOutlandId = outlandId;
            CSVData.OutlandData data = CSVData.Outland.Instance.GetOutlandDataById(outlandId);
            mOutlandType = data == null ? default(EOutlandType) : data.MapType;
        }

        public int GetOutlandID() { return OutlandID; }
        public int GetCurrentId() { return OutlandID; }
        public int Id { get { return OutlandID; } }
        public int MapId { get { return OutlandID; } }
        public int CurOutwordId { get { return OutlandID; } }

        /// <summary>
        /// The level's mode (main line, elite, endless...).
        /// </summary>
        public EOutlandType OutlandType
        {
            get { return mOutlandType; }
            set { mOutlandType = value; }
        }

        public EOutlandType GetOutlandType() { return OutlandType; }
        public EOutlandType MapType { get { return OutlandType; } }

        public ModeType mode
        {
            get { return mMode; }
            set { mMode = value; }
        }

        public ModeType GetMode() { return mode; }

        /// <summary>
        /// The wave the level is at.
        /// </summary>
        public SecureInt OutlandStep
        {
            get { return mOutlandStep; }
            set { mOutlandStep = value; }
        }

        /// <summary>
        /// Moves on to the next wave; true when it did.
        /// </summary>
        public bool StepAdd()
        {
            mOutlandStep = SecureInt.Get(mOutlandStep) + 1;
            return true;
        }

        /// <summary>
        /// Story, camera and tutorial steps are skipped (a replay of a passed level).
        /// </summary>
        public bool IsSkipGuide
        {
            get { return mIsSkipGuide; }
            set { mIsSkipGuide = value; }
        }

        /// <summary>
        /// The level has been won; the enemies stop.
        /// </summary>
        public bool IsPassed
        {
            get { return mIsPassed; }
            set { mIsPassed = value; }
        }

        /// <summary>
        /// The sounds the level's logic plays.
        /// </summary>
        public UnityEngine.AudioClip[] OutlandPlayAudio
        {
            get { return Clips; }
        }

        public int GetResurrectionCount()
        {
            return mResurrectionCount;
        }

        public void SetResurrectionCount(int count)
        {
            mResurrectionCount = count;
        }

        public void SetMonsterCanAttackPlayer(bool canAttack)
        {
            mMonsterCanAttackPlayer = canAttack;
        }

        public void SetTransferOpen(bool open)
        {
            mTransferOpen = open;
        }

        /// <summary>
        /// The player's health is refilled instead of dying (tutorial levels).
        /// </summary>
        public bool IsAutoMaxHp()
        {
            return mIsAutoMaxHp;
        }
    }
}
