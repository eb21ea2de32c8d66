namespace Gameplay
{
    using System.Collections.Generic;

    public sealed class SpecialArmorBuyPanel : BehaviourLocator<SpecialArmorBuyPanel, SpecialArmorBuyBhvr>
    {
        private EquipItem mItemInfo;
        /// <summary>
        /// mInfos holds the rent options from RentEquipCsv; mRentEquip holds one RentEquipInfo.
        /// </summary>
        private List<CSVData.RentEquipCsv.RentEquipInfo> mInfos;
        private CSVData.RentEquipCsv.RentEquipInfo mRentEquip;

        public SpecialArmorBuyPanel()
        {
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(SpecialArmorBuyBhvr.GroupKey.OnBuyByGold, () => Buy(ECoinFamily.ECF_Gold));
            GetBhvr().RegisterMessage(SpecialArmorBuyBhvr.GroupKey.OnBuyByTicket, () => Buy(ECoinFamily.ECF_Ticket));
        }

        /// <summary>Opens the window on the armour piece to buy.</summary>
        public void BuyArmor(EquipItem equip)
        {
            mItemInfo = equip;
            mInfos = CSVData.RentEquipCsv.Instance.BuyInfo(equip.Ulid);
            mRentEquip = mInfos.Count > 0 ? mInfos[0] : null;
            OpenWindow();
        }

        /// <summary>
        /// Rents the armour piece shown for its price in gold or tickets (RentEquip table); a coin
        /// the player lacks stops here (the checks prompt the player).
        /// </summary>
        public void Buy(ECoinFamily coinType)
        {
            if (mRentEquip == null)
            {
                return;
            }
            int cost = CSVData.RentEquipCsv.Instance.RentEquipCost(mItemInfo.Ulid, coinType);
            if ((coinType == ECoinFamily.ECF_Gold && GameContext.GetInstance().IsMonyShort(cost))
                || (coinType == ECoinFamily.ECF_Ticket && GameContext.GetInstance().IsFeatsShort(cost)))
            {
                return;
            }
            GameContext.GetInstance().BuyType = EBuyType.EBT_Single;
            ChatRequester.RequestBuyItem((uint)mRentEquip.Index, 1u);
            CloseWindow();
        }
    }
}
