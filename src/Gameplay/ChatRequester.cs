using System;
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class ChatRequester : ObClassBase
    {
        /// <summary>
        /// Everything here is static, so this daily-shop state is shared by the whole process.
        /// </summary>
        private static bool dayShopEnabled;
        public static int DayShopRefreshPrice;
        public static int DayShopMaxBuy;
        private static int dayShopRefreshCount;
        private static Dictionary<EPlayerInfoTag, bool> playerInfoTags = new Dictionary<EPlayerInfoTag, bool>();
        public static DateTime DayShopResetTime;
        private static bool dayShopDirty;
        public static int DayShopCurrencyCost;
        private static int dayShopGroup;
        private static int dayShopPage;
        private static _DayShopBuyItem pendingBuyItem;
        private static List<uint> boughtItemIds = new List<uint>();

        /// <summary>
        /// One daily-shop purchase: which item, how many, which currency pays, and the total price
        /// in that currency.
        /// </summary>
        public class _DayShopBuyItem
        {
            public EDayShopType ShopType;
            public int Group;
            public int ItemULId;
            public int ItemCount;
            public ECoinFamily CurrencyType;
            public int TotalPrice;
        }
    }
}
