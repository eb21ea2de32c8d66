using System;

/// <summary>
/// Discount fields sit beside the item id; the begin and end times bound when the discounted price
/// applies.
/// </summary>
public class SCShopItemNode
{
    public UInt32 mShopItemId;      //商品id
    public UInt32 mDiscountPrice;   //折扣价格
    public UInt32 mDiscountBeginTime;//折扣开始时间
    public UInt32 mDiscountDeadline; //折扣结束时间
    public byte mAdvFlag;            //广告标记
}
