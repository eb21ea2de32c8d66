using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Locator for the trumpet purchase screen; it keeps no state.
    /// </summary>
    public sealed class BuyTrumpePanel : BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(BuyTrumpeBhvr.GroupKey.confirm, OnConfirm);
            GetBhvr().RegisterMessage(BuyTrumpeBhvr.GroupKey.cancel, CloseWindow);
        }

        /// <summary>The shop row that sells the loudspeaker, or null when the shop has none.</summary>
        private static CSVData.ShopItemCSV.ShopItemData TrumpetGoods()
        {
            return CSVData.ShopItemCSV.Instance.GetItemByItemTypeId((uint)ItemType.Prop_Material_Trumpet);
        }

        /// <summary>Shows the price of one loudspeaker.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            CSVData.ShopItemCSV.ShopItemData goods = TrumpetGoods();
            if (GetBhvr() != null && goods != null)
            {
                UITools.FillLabel(GetBhvr().costNum, goods.Price);
            }
        }

        /// <summary>
        /// Buys one loudspeaker; a currency the player is short of stops the purchase with the
        /// shop's prompt.
        /// </summary>
        private void OnConfirm()
        {
            CSVData.ShopItemCSV.ShopItemData goods = TrumpetGoods();
            if (goods == null)
            {
                CloseWindow();
                return;
            }
            BaseData.ShopBuyParam param = new BaseData.ShopBuyParam((uint)goods.ShopItemId, 1, goods.CoinType, (uint)goods.Price);
            if (GameContext.GetInstance().RequestBuyGoods(param, true))
            {
                CloseWindow();
            }
        }
    }
}
