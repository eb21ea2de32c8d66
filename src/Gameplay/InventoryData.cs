using System;

namespace Gameplay
{
    public sealed class InventoryData : ObClassBase
    {
        public string Nickname;
        public uint[] AttributeValues;
        public int Level;
        public uint Experience;
        public int Health;
        public int MaxHealth;
        public int Attack;
        public int Defense;
        public bool IsOnline;
        public bool IsMuted;
        public string Title;
        public uint Gold;
        public uint Coins;
        public uint Feats;
        public uint Pcards;
        public uint Stamina;
        public uint Energy;
        public uint Honor;
        public uint Rank;
        public uint Vitality;
        public uint Agility;
        public uint Intellect;
        public uint Luck;
        public uint Charm;
        private int cachedIndex;
        public uint Prestige;
        public int Slot;
        public int Combo;
        public int Streak;
        public int Bonus;
        public int Penalty;
        private bool isDirty;
        public bool IsReady;
        public bool IsActive;
        private float elapsedTime;
        private int tickCount;
        private int retryCount;

        public InventoryData()
        {
            // There is one entry per ECoinFamily member, and it is indexed by casting a member to
            // int, as BizShopManage does. That indexing stays in range only while the enum values
            // run from 0 to count-1 without gaps.
            AttributeValues = new uint[Enum.GetValues(typeof(ECoinFamily)).Length];
            Slot = -1;
            IsReady = false;
            IsActive = false;
            retryCount = 0;
        }
    }
}
