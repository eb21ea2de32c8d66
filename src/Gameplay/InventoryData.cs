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

        /// <summary>
        /// The character's items; the hub sets it.
        /// </summary>
        public EquipStore Equips;

        public string NickName { get { return Nickname; } }

        /// <summary>
        /// Game coins the character holds.
        /// </summary>
        public uint Coin { get { return AttributeValues[(int)ECoinFamily.E_CoinFamily_Coin]; } }

        public EquipItem GetEquipNode(EEquipPos pos)
        {
            return Equips.GetItemByPos(pos);
        }

        public EquipItem GetEquipByPos(EEquipPos pos)
        {
            return Equips.GetItemByPos(pos);
        }

        /// <summary>
        /// The item worn in a slot for a level; every level uses the same worn items.
        /// </summary>
        public EquipItem GetEquipByPos(EEquipPos pos, object outland)
        {
            return Equips.GetItemAt(pos, outland);
        }

        public bool IsCoinShort(int coin)
        {
            return GameContext.GetInstance().IsCoinShort(coin);
        }

        /// <summary>
        /// Starts buying money: the purchase controller keeps what to do when it is done, and the
        /// recharge window opens.
        /// </summary>
        public void DoBuyMoney(PurchaseController.OnBuyMoneyFinish onFinish, PurchaseController.BuyMoneyType type, uint amount)
        {
            GameContext.GetInstance().GetPurchase().BeginBuyMoney(onFinish, type, amount);
        }
    }
}
