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

        /// <summary>Opens the window on the armour piece to buy.</summary>
        public void BuyArmor(EquipItem equip)
        {
            mItemInfo = equip;
            OpenWindow();
        }
    }
}
