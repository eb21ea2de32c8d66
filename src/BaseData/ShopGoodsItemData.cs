/*
 * Represents one purchasable shop entry for the UI. LoadData fills it from a server node plus the
 * shop item and item base tables, and LoadFakeData builds a zero-priced, unlimited placeholder
 * from an item id alone. The display helpers then read these fields and compare the server clock
 * against the discount window to pick the current price and the discount, limit and duration
 * texts. Purchase limits are checked against buy counts held by ShopCache, keyed by Index. The
 * endless-list interface hands back this same object as its data item.
 */
namespace BaseData
{
    using CSVData;
    using System;
    using UISystem;

    public class ShopGoodsItemData : IEndlessDataProvider
    {
        public byte AdvFlag;
        public string ADIconName;
        public Gameplay.ItemBaseData ItemData = null;
        public uint ItemGrede;
        public int ItemLevel;
        public uint OriginalPrice;
        public ECoinFamily CostType;
        public uint Cost;
        public uint DisCountPrice;
        public uint DiscountBeginTime;
        public uint DiscountDeadline;
        public int Coin;
        public int Count;
        public int Feats;
        public int Index;
        public int LimitAll;
        public int LimitDay;
        public int Money;
        public int MaxBuyNum;
        public uint Star;
        public uint ItemTypeId;
        public uint ItemULid;

        object IEndlessDataProvider.GetData()
        {
            return this;
        }

        /// <summary>
        /// Maps the raw star value into display buckets. Values 0 to 10 are returned unchanged, 11
        /// to 13 give 10, 14 to 16 give 20, and anything above 16 gives 30. For example, Star 15
        /// yields 20.
        /// </summary>
        public uint StarCount
        {
            get
            {
                if (this.Star <= 10)
                {
                    return this.Star;
                }
                if ((this.Star > 10) && (this.Star < 14))
                {
                    return 10;
                }
                if ((this.Star >= 14) && (this.Star <= 0x10))
                {
                    return 20;
                }
                return 30;
            }
        }

        /// <summary>
        /// Returns the first plus label for stars 11 and 16 and the second for stars 18 and 19.
        /// Every other value, including 12 to 15 and 17, gives an empty string.
        /// </summary>
        public string PlusCount
        {
            get
            {
                if ((this.Star == 11) || (this.Star == 0x10))
                {
                    return Localization.Get("Shop_Plus1");
                }
                if ((this.Star == 0x12) || (this.Star == 0x13))
                {
                    return Localization.Get("Shop_Plus2");
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Both ends of the window are inclusive. With the zeros set by LoadFakeData, the window
        /// covers only time 0, so such a placeholder is out of discount unless the server time is
        /// 0.
        /// </summary>
        private bool IsInDiscount()
        {
            long serverUnixTimeNow = DateTimeUtil.GetServerUnixTimeNow();
            return ((serverUnixTimeNow >= (this.DiscountBeginTime)) && (serverUnixTimeNow <= (this.DiscountDeadline)));
        }

        /// <summary>
        /// Chooses DisCountPrice whenever the window is open, even if it is not lower than
        /// OriginalPrice. The string helpers below also require the discount to be cheaper.
        /// </summary>
        public uint GetCurPrice()
        {
            if (this.IsInDiscount())
            {
                return this.DisCountPrice;
            }
            return this.OriginalPrice;
        }

        /// <summary>
        /// Checks the lifetime limit first, then the daily limit. A limit of zero or less means
        /// there is no limit of that kind. For example, with LimitDay 3 and a cached day count of
        /// 3, the entry counts as limited.
        /// </summary>
        public bool IsPuchaseLimited()
        {
            int limitAll = this.LimitAll;
            if (limitAll > 0)
            {
                uint allBuyNumByIndex = ShopCache.Instance().GetAllBuyNumByIndex((uint) this.Index);
                // The uint count and the int limit are both widened to long for this comparison,
                // so no wrap occurs.
                if (allBuyNumByIndex >= limitAll)
                {
                    return true;
                }
            }
            int limitDay = this.LimitDay;
            if (limitDay > 0)
            {
                uint dayBuyNumByIndex = ShopCache.Instance().GetDayBuyNumByIndex((uint) this.Index);
                if (dayBuyNumByIndex >= limitDay)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the original price text only when a discount is running and is actually lower
        /// than the original; otherwise it returns null.
        /// </summary>
        public string GetOriginalPriceString()
        {
            if (this.IsInDiscount() && (this.DisCountPrice < this.OriginalPrice))
            {
                return this.OriginalPrice.ToString();
            }
            return null;
        }

        /// <summary>
        /// AdvFlag values 1 and 2 select localized badge texts, and any other value yields null.
        /// </summary>
        public string GetAdvFlagString()
        {
            if (this.AdvFlag == 1)
            {
                return Localization.Get("Shop_Common_Adv_Hot");
            }
            if (this.AdvFlag == 2)
            {
                return Localization.Get("Shop_Common_Adv_Strength");
            }
            return null;
        }

        /// <summary>
        /// Uses the same condition as GetOriginalPriceString; the text itself is built by
        /// UILogicUtil from both prices.
        /// </summary>
        public string GetDiscountString()
        {
            if (this.IsInDiscount() && (this.DisCountPrice < this.OriginalPrice))
            {
                return UILogicUtil.GetDiscountString(this.DisCountPrice, this.OriginalPrice);
            }
            return null;
        }

        /// <summary>
        /// Remaining days are rounded up: any leftover hours, minutes or seconds add one day. So 2
        /// days and 1 second left shows 3, while exactly 2 days shows 2. Outside the window this
        /// returns null.
        /// </summary>
        public string GetDiscountTimeString()
        {
            if (this.IsInDiscount())
            {
                long serverUnixTimeNow = DateTimeUtil.GetServerUnixTimeNow();
                // DiscountDeadline is promoted to long before the subtraction, so the difference
                // cannot wrap; inside the window it is zero or more.
                TimeSpan span = DateTimeUtil.UnixTimeDelta2TimeSpan(this.DiscountDeadline - serverUnixTimeNow);
                if (((span.Hours == 0) && (span.Minutes == 0)) && (span.Seconds == 0))
                {
                    return UILogicUtil.GetDayCountString(span.Days);
                }
                return UILogicUtil.GetDayCountString(span.Days + 1);
            }
            return null;
        }

        /// <summary>
        /// Describes only the daily limit, so an entry with only a lifetime limit returns null. The
        /// format string receives today's buy count and the daily limit as its two arguments.
        /// </summary>
        public string GetPuchaseLimitString()
        {
            int limitDay = this.LimitDay;
            if (limitDay > 0)
            {
                uint dayBuyNumByIndex = ShopCache.Instance().GetDayBuyNumByIndex((uint) this.Index);
                return string.Format(Localization.Get("Shop_Limit_Des"), dayBuyNumByIndex, limitDay);
            }
            return null;
        }

        /// <summary>
        /// Shows only the largest nonzero unit of ItemData.ValidSeconds and truncates the rest. For
        /// example, 90000 seconds is 1 day 1 hour and shows 1 day, while 3000 seconds shows 50
        /// minutes. This needs ItemData to be set, as it is after a successful load.
        /// </summary>
        public string GetServiceTimeString()
        {
            if (this.ItemData.ValidSeconds > 0)
            {
                TimeSpan span = new TimeSpan(0, 0, (int) this.ItemData.ValidSeconds);
                if (span.Days <= 0)
                {
                    if (span.Hours <= 0)
                    {
                        if (span.Minutes > 0)
                        {
                            return UILogicUtil.GetMinuteCountString(span.Minutes);
                        }
                        return UILogicUtil.GetSecondCountString(span.Seconds);
                    }
                    return UILogicUtil.GetHourCountString(span.Hours);
                }
                return UILogicUtil.GetDayCountString(span.Days);
            }
            return null;
        }

        public float GetFullPower()
        {
            return UILogicUtil.GetFullPower(this.ItemTypeId);
        }

        /// <summary>
        /// Index and the node's discount and badge fields are written before the table lookups. So
        /// on a false return those fields are already overwritten, while the rest keep their
        /// earlier values. Returns false when the shop item row or the item base entry is missing.
        /// </summary>
        public bool LoadData(SCShopItemNode node)
        {
            this.Index = (int) node.mShopItemId;
            this.DisCountPrice = node.mDiscountPrice;
            this.DiscountBeginTime = node.mDiscountBeginTime;
            this.DiscountDeadline = node.mDiscountDeadline;
            this.AdvFlag = node.mAdvFlag;
            ShopItemCSV.ShopItemData item = ShopItemCSV.Instance.GetItem(this.Index);
            if (item == null)
            {
                return false;
            }
            this.ItemULid = item.ULId;
            // The item base table is looked up by type id, so the ULid from the shop row is
            // converted first.
            this.ItemTypeId = ItemTypeUtil.ItemULidToTypeId(this.ItemULid);
            this.ItemData = ItemBaseCsv.Instance.GetItemData(this.ItemTypeId);
            if (this.ItemData == null)
            {
                return false;
            }
            this.Star = ItemTypeUtil.GetStarByItemULid(this.ItemULid);
            this.ItemLevel = (int) ItemTypeUtil.GetLevelByItemULid(this.ItemULid);
            this.Count = item.Count;
            this.CostType = item.CoinType;
            this.OriginalPrice = (uint) item.Price;
            // Cost and OriginalPrice both take the table price, and MaxBuyNum mirrors the daily
            // limit.
            this.Cost = (uint)item.Price;
            this.MaxBuyNum = item.LimitDay;
            this.LimitAll = item.LimitAll;
            this.LimitDay = item.LimitDay;
            this.ItemGrede = ItemData.grade;
            return true;
        }

        /// <summary>
        /// Builds a placeholder with index 0, count 1, gold currency, zero price, no limits and a
        /// zeroed discount window. It needs only an item base entry for the given ULid and returns
        /// false without one.
        /// </summary>
        public bool LoadFakeData(uint itemULId)
        {
            this.Index = 0;
            this.DisCountPrice = 0;
            this.DiscountBeginTime = 0;
            this.DiscountDeadline = 0;
            this.AdvFlag = 0;
            this.ItemULid = itemULId;
            this.ItemTypeId = ItemTypeUtil.ItemULidToTypeId(this.ItemULid);
            this.ItemData = ItemBaseCsv.Instance.GetItemData(this.ItemTypeId);
            if (this.ItemData == null)
            {
                return false;
            }
            this.Star = ItemTypeUtil.GetStarByItemULid(this.ItemULid);
            this.ItemLevel = (int) ItemTypeUtil.GetLevelByItemULid(this.ItemULid);
            this.Count = 1;
            this.CostType = ECoinFamily.ECF_GoldCoin;
            this.OriginalPrice = 0;
            this.Cost = 0;
            this.MaxBuyNum = 0;
            this.LimitAll = 0;
            this.LimitDay = 0;
            this.ItemGrede = this.ItemData.grade;
            return true;
        }
    }
}
