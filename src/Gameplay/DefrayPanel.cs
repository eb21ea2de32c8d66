/*
 * Shows the recharge screen: the player's VIP badge, the next level's badge, and each recharge
 * product's amount and price. Each buy button passes its product's index, which picks the product
 * id handed to the purchase service. Another button opens the VIP privileges view.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class DefrayPanel : BehaviourLocator<DefrayPanel, UISystem.DefrayBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.DefrayBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.DefrayBhvr.GroupKey.OnCheckVipPrivilege, OnCheckVipPrivilege);
            GetBhvr().RegisterMessageOneMessage(UISystem.DefrayBhvr.GroupKey.OnClickBuyBtn, OnClickBuyBtn);
        }

        /// <summary>Opens the screen on the player's VIP level and the next one, with each recharge product's money and price in its entry.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            UISystem.DefrayBhvr bhvr = GetBhvr();
            if (bhvr == null || GameContext.GetInstance() == null)
            {
                return;
            }
            int vipLevel = GameContext.GetInstance().GetVipLevel();
            // At the top VIP level there is no next entry, so the next-level badge is hidden.
            CSVData.CharVip.VipInfo vip = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(vipLevel);
            CSVData.CharVip.VipInfo nextVip = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(vipLevel + 1);
            // A level with no table row hides the badge, and no icon is filled.
            UISystem.UITools.SetActive(bhvr.VipObj, vip != null);
            if (vip != null)
            {
                UISystem.UITools.FillSprite(bhvr.VipLevelIcon, vip.Icon);
            }
            UISystem.UITools.SetActive(bhvr.NextVipLevelObj, nextVip != null);
            if (nextVip != null)
            {
                UISystem.UITools.FillSprite(bhvr.NextVipIcon, nextVip.Icon);
            }
            List<CSVData.InAppDefray.Product> products = CSVData.InAppDefray.Instance.Products;
            // Product i fills view entry i, so ItemInfoList needs at least as many entries as
            // there are products.
            for (int i = 0; i < products.Count; i++)
            {
                UISystem.UITools.FillLabel(bhvr.ItemInfoList[i].BuyCountText, products[i].Count);
                UISystem.UITools.FillLabel(bhvr.ItemInfoList[i].NeedMoneyCountText, products[i].Price_CNY);
            }
        }

        /// <summary>Shows what each VIP level grants.</summary>
        private void OnCheckVipPrivilege()
        {
            BehaviourLocator<VipFeatView, UISystem.VipFeatBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Pays for the recharge product of the button's place in the list.</summary>
        private void OnClickBuyBtn(int productIndex)
        {
            // The button's index must be a valid index into the same product list that OpenWindow
            // showed.
            GameContext.GetInstance().GetPurchase().BuyProduct(CSVData.InAppDefray.Instance.Products[productIndex].ProductId);
        }
    }
}
