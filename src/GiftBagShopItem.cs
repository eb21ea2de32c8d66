using CSVData;
using Gameplay;

/// <summary>
/// One gift bag of the shop's gift bag list (an item of a gitfBagList pair row): shows the bag's
/// name and price, and a click opens the bag's buy window.
/// </summary>
public class GiftBagShopItem : EndlessItem
{
    public UILabel ItemName;
    public UILabel PriceText;

    private ItemBizTemplate.ItemBizData mBag;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        mBag = (ItemBizTemplate.ItemBizData)dataOffer.GetData();
        UISystem.UITools.FillLabel(ItemName, mBag.ItemData.GetName());
        UISystem.UITools.FillLabel(PriceText, mBag.Cost);
    }

    public void OnClick()
    {
        BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>.GetInstance().ShowGiftBag(mBag);
    }
}
