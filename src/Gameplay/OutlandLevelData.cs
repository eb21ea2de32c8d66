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
        private bool gub = false;
        private bool guc = false;

        /// <summary>
        /// Determine whether items are picked up automatically
        /// </summary>
        public bool IsAutoPickup
        {
            // Auto pickup is off by default.
            get { return this.gub; }
            set { this.gub = value; }
        }

        /// <summary>
        /// Whether the player can drop
        /// </summary>
        public bool IsCanDrop
        {
            // Dropping is off by default.
            get { return this.guc; }
            set { this.guc = value; }
        }
    }
}
