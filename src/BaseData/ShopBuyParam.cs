/*
 * Packages a shop purchase as item id, count, currency and unit price. It can be built from raw
 * values, from a loaded shop goods entry, or from a shop item table row.
 */
namespace BaseData
{
    using CSVData;
    using System;

    public class ShopBuyParam
    {
        public uint Count;
        public ECoinFamily CurrencyType;
        public uint Price;
        public uint ShopItemId;

        private ShopBuyParam()
        {
        }

        public ShopBuyParam(uint shopItemId, uint count, ECoinFamily currencyType, uint price)
        {
            this.ShopItemId = shopItemId;
            this.Count = count;
            this.CurrencyType = currencyType;
            this.Price = price;
        }

        /// <summary>
        /// The price comes from GetCurPrice, so a discounted price is used only if the discount
        /// window is open when this constructor runs.
        /// </summary>
        public ShopBuyParam(ShopGoodsItemData data, uint count)
        {
            this.ShopItemId = (uint) data.Index;
            this.Count = count;
            this.CurrencyType = data.CostType;
            this.Price = data.GetCurPrice();
        }

        /// <summary>
        /// Uses the table's base price and never a discount, casting the int fields to uint.
        /// </summary>
        public ShopBuyParam(ShopItemCSV.ShopItemData data, uint count)
        {
            this.ShopItemId = (uint) data.ShopItemId;
            this.Count = count;
            this.CurrencyType = data.CoinType;
            this.Price = (uint) data.Price;
        }
    }
}
