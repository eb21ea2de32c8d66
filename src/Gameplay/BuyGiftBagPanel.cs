using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class BuyGiftBagPanel : BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>
    {
        /// <summary>
        /// Holds the gift box data and the shop entry for the gift currently shown.
        /// </summary>
        private ItemPropGift.SignInBoxData data;
        private CSVData.ItemBizTemplate.ItemBizData m_data;
        private uint uiItemData;
        private bool m_blIsInCD;
        private int leastTime;

        /// <summary>
        /// The panel starts in cooldown, so buying is blocked until that state is cleared.
        /// </summary>
        public BuyGiftBagPanel()
        {
            m_blIsInCD = true;
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(BuyGiftBagBhvr.GroupKey.OnBuyGiftBag, OnBuyGiftBag);
            GetBhvr().RegisterMessage(BuyGiftBagBhvr.GroupKey.OnCloseWin, CloseWindow);
        }

        /// <summary>
        /// Opens the panel on a gift bag of the shop table: its name, price and the items it holds;
        /// buying is allowed from now until a purchase is sent.
        /// </summary>
        public void ShowGiftBag(CSVData.ItemBizTemplate.ItemBizData bag)
        {
            m_data = bag;
            uiItemData = bag.BizIndex;
            m_blIsInCD = false;
            OpenWindow();
            BuyGiftBagBhvr bhvr = GetBhvr();
            UITools.FillLabel(bhvr.title, bag.ItemData.GetName());
            UITools.FillLabel(bhvr.labelPrice, bag.Cost);
            UITools.SetActive(bhvr.goSure, true);
            UITools.SetActive(bhvr.goDetail, true);
            UITools.SetActive(bhvr.goScuess, false);
            for (int i = 0; i < bhvr.detailItem.Length; i++)
            {
                bool shown = i < bag.ExtraItemCount.Count;
                if (i < bhvr.goItem.Length)
                {
                    UITools.SetActive(bhvr.goItem[i], shown);
                }
                if (shown)
                {
                    UITools.FillLabel(bhvr.detailItem[i].labelCount, bag.ExtraItemCount[i]);
                    UITools.FillLabel(bhvr.detailItem[i].labelName, bag.ExtraItemName[i]);
                    UITools.FillSprite(bhvr.detailItem[i].spriteIcon, bag.ExtraItemIcon[i]);
                }
            }
        }

        /// <summary>
        /// Buys the bag once: a bag bought up to its day limit or a coin the player lacks stops
        /// here (the checks prompt the player).
        /// </summary>
        private void OnBuyGiftBag()
        {
            if (m_blIsInCD)
            {
                return;
            }
            if (m_data.MaxBuyNumPerDay != 0 && GameContext.GetInstance().IsReachMaxBuyNum((int)uiItemData))
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.GIFT_BAG_NO_BUY_COUNT));
                return;
            }
            GameContext.GetInstance().BuyType = EBuyType.EBT_Single;
            if (GameContext.GetInstance().RequestBuyGoods(new BaseData.ShopBuyParam(uiItemData, 1, m_data.CostType, m_data.Cost), true))
            {
                m_blIsInCD = true;
            }
        }

        /// <summary>The server answered a purchase of the bag shown: the panel shows it bought.</summary>
        public void OnBuyAnswer(uint bizIndex, bool bought)
        {
            if (!isActive || bizIndex != uiItemData)
            {
                return;
            }
            m_blIsInCD = false;
            UITools.SetActive(GetBhvr().goSure, !bought);
            UITools.SetActive(GetBhvr().goScuess, bought);
        }

    }
}
