/*
 * Holds the fields of one daily-shop purchase request and has no behavior of its own.
 */
namespace BaseData
{
    public class RefreshShopBuyParam
    {
        public ECoinFamily CurrencyType;
        public int Group;
        public int ItemCount;
        public int ItemULId;
        public int Price;
        public EDayShopType ShopType;
    }
}
