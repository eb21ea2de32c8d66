using UnityEngine;
using CSVData;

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
            OpenWindow();
        }

        /// <summary>Opens the tip box on a row of a daily shop: its item and price in the shop's coin.</summary>
        public void ShowDayShop(EDayShopType shopType, DayShopWinData data)
        {
            dayShopType = shopType;
            winData = data;
            itemId = data.ItemTypeId;
            winType = WinType.DayShop;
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
    }
}
