using UnityEngine;
using CSVData;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// NPC商店购买提示框
    /// 用于天天促销中的每日一搏
    /// 购买商品二次确认
    /// </summary>
    public sealed class NpcShopTips : BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>
    {
        /// <summary>
        /// 出现界面类型
        /// </summary>
        public enum WinType
        {
            /// <summary>
            /// 每日一搏界面
            /// </summary>
            DayShop,
            /// <summary>
            /// 军械库界面
            /// </summary>
            BizShop
        }
        /// <summary>
        /// Shop item being confirmed and the quantity to buy. Which fields are used depends on
        /// winType.
        /// </summary>
        private EDayShopType dayShopType;
        private DayShopWinData winData;
        private uint itemId = 0;
        /// <summary>
        /// DayShop is the daily gamble window and BizShop is the armoury.
        /// </summary>
        private WinType winType = WinType.DayShop;
        private uint buyCount = 0;
        private DayShopWeaponBox weaponBox;
        private DailyChallengeTicketItem ticketItem;
        private ShopItemData shopItem;
        /// <summary>
        /// Object the tip box is attached to.
        /// </summary>
        private GameObject targetObject;

        /// <summary>Opens the tip box on an armoury item.</summary>
        public void Show(ShopItemData item)
        {
            shopItem = item;
            winType = WinType.BizShop;
            buyCount = 1;
            OpenWindow();
        }

        /// <summary>Opens the tip box on a row of a daily shop: its item and price in the shop's coin.</summary>
        public void ShowDayShop(EDayShopType shopType, DayShopWinData data)
        {
            dayShopType = shopType;
            winData = data;
            itemId = data.ItemTypeId;
            winType = WinType.DayShop;
            buyCount = 1;
            OpenWindow();
        }

        /// <summary>Opens the tip box on a goods entry of the shop list, as on an armoury item.</summary>
        public void ShowGoods(BaseData.ShopGoodsItemData goods)
        {
            ShopItemData item = new ShopItemData();
            item.Index = goods.Index;
            item.ItemULid = goods.ItemULid;
            item.ItemTypeId = goods.ItemTypeId;
            item.Star = goods.Star;
            item.ItemLevel = goods.ItemLevel;
            item.Count = goods.Count;
            item.Money = goods.Money;
            item.Coin = goods.Coin;
            item.Feats = goods.Feats;
            item.Cost = goods.Cost;
            item.CostType = goods.CostType;
            item.MaxBuyNum = goods.MaxBuyNum;
            item.ADIconName = goods.ADIconName;
            item.ItemData = goods.ItemData;
            item.ItemGrede = goods.ItemGrede;
            Show(item);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(NpcShopTipsBhvr.GroupKey.OnBuy, OnBuy);
            GetBhvr().RegisterMessage(NpcShopTipsBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>Shows the item, the count to buy and its price in the shop's coin.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            NpcShopTipsBhvr tips = GetBhvr();
            ItemBaseData item = ItemBaseCsv.Instance.GetItemData(winType == WinType.BizShop ? shopItem.ItemTypeId : itemId);
            ECoinFamily coin = winType == WinType.BizShop ? shopItem.CostType : winData.CoinType;
            uint price = winType == WinType.BizShop ? shopItem.Cost : (uint)winData.CoinCount;
            UITools.FillSprite(tips.ItemIcon, item.Icon);
            UITools.FillLabel(tips.ItemName, item.Name());
            UITools.FillLabel(tips.BuyCount, buyCount);
            UITools.FillLabel(tips.Price, price * buyCount);
            UITools.FillSprite(tips.CoinIcon, ItemBaseCsv.Instance.GetMoneyIconName(coin));
            UITools.FillLabel(tips.CoinName, ItemBaseCsv.Instance.GetMoneyName(coin));
        }

        /// <summary>
        /// Buys through the shop's own request: the armoury's purchase of its row (a coin the player
        /// lacks stops there), or the day shop's purchase of its item; then closes.
        /// </summary>
        private void OnBuy()
        {
            if (winType == WinType.BizShop)
            {
                GameContext.GetInstance().BuyType = EBuyType.EBT_Single;
                GameContext.GetInstance().RequestBuyGoods(new BaseData.ShopBuyParam((uint)shopItem.Index, buyCount, shopItem.CostType, shopItem.Cost), true);
            }
            else
            {
                ChatRequester._DayShopBuyItem sendData = new ChatRequester._DayShopBuyItem();
                sendData.ShopType = dayShopType;
                sendData.ItemULId = (int)ItemTypeUtil.ItemTypeToULId(itemId);
                sendData.ItemCount = (int)buyCount;
                sendData.CurrencyType = winData.CoinType;
                sendData.TotalPrice = winData.CoinCount * (int)buyCount;
                ChatRequester.RequestPlayerBizBuyDaily(sendData);
            }
            CloseWindow();
        }
    }
}
