/*
 * Row of the business daily shop. It shows the first item of a DayShopItem entry (name, icon and
 * price). On buy, it checks the currency, asks for confirmation through a MessageBox and sends a
 * purchase request.
 */
using CSVData;
using UISystem;
using Gameplay;

public class DailyBizShopItem : EndlessItem
{
	public UILabel Name;
	public UISprite Icon;
	public UILabel Price;
	public UIButton BuyButton;
    private DayShopInfo mInfo;
    private DayShopData.DayShopItem mInfoWithBuyState;
    private EquipItem mEquipInfo;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // Only index 0 of the item, count, price and cost-type arrays is used, both here and in
        // the buy request.
        mInfoWithBuyState = (dataOffer as DayShopData.DayShopItem);
        mInfo = mInfoWithBuyState.Info;
        mEquipInfo = EquipItem.GetEquipItemDataByULID(mInfo.ItemULid[0]);
        UITools.FillLabel(Name, mEquipInfo.mCfg.Name());
        UITools.FillSprite(Icon, mEquipInfo.mCfg.Icon);
        UITools.FillLabel(Price, mInfo.CostCount[0]);

        // Weapon icons are drawn at 0.8 scale and all others at 0.6.
        if (mEquipInfo.mCfg.IsWeapon())
        {
            Icon.gameObject.transform.localScale = new UnityEngine.Vector2(0.8f, 0.8f);
        }
        else
        {
            Icon.gameObject.transform.localScale = new UnityEngine.Vector2(0.6f, 0.6f);
        }

        // Buying is enabled only while Item1BuyState is 0.
        BuyButton.enabled = (mInfoWithBuyState.Item1BuyState == 0);
    }

    public void OnClickTipBtn()
    {
        // Tips open only for weapons.
        if (mEquipInfo.mCfg.IsWeapon())
        {
            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(mEquipInfo);
        }
    }

    public void OnClickBuyBtn()
    {
        string costInfo = string.Empty;
        // For each known currency, the method returns early when the player lacks CostCount[0].
        // Any other cost type skips these checks and leaves costInfo empty in the prompt.
        if ((int)mInfo.CostType[0] == (int)StaticText.CommonAward.AwardType_Gold)
        {
            if (GameContext.GetArchive().IsMonyShort(mInfo.CostCount[0]))
            {
                return;
            }
            costInfo = string.Format(StaticText.LoadString(StaticText.TextType.V806_LAU_MRSD), mInfo.CostCount[0]);
        }
        if ((int)mInfo.CostType[0] == (int)StaticText.CommonAward.AwardType_Coin)
        {
            if (GameContext.GetArchive().IsCoinShort(mInfo.CostCount[0]))
            {
                return;
            }
            costInfo = string.Format(StaticText.LoadString(StaticText.TextType.V811_LAU_MRSD), mInfo.CostCount[0]);
        }
        if ((int)mInfo.CostType[0] == (int)StaticText.CommonAward.AwardType_Feats)
        {
            if (GameContext.GetArchive().IsFeatsShort(mInfo.CostCount[0]))
            {
                return;
            }
            costInfo = string.Format(StaticText.LoadString(StaticText.TextType.V816_LAU_MRSD), mInfo.CostCount[0]);
        }

        ChatRequester._DayShopBuyItem sendData = new ChatRequester._DayShopBuyItem();
        sendData.ShopType = EDayShopType.EDS_BizDaily;
        sendData.Group = mInfo.Group;
        sendData.ItemULId = (int)mInfo.ItemULid[0];
        sendData.ItemCount = mInfo.Count[0];
        sendData.CurrencyType = mInfo.CostType[0];
        sendData.TotalPrice = mInfo.CostCount[0];

        string info = string.Format(StaticText.LoadString(StaticText.TextType.V821_LAU_MR_SHOP_SURE), mEquipInfo.mCfg.Name(), costInfo);
        // RequestBizBuyItem is given as the event's callback and sendData as its parameter object,
        // which RequestBizBuyItem casts back to _DayShopBuyItem.
        MessageBox.Event e = new MessageBox.Event(info, new MessageBox.MessageBoxCallBack(this.RequestBizBuyItem), null, sendData, null, string.Empty, string.Empty);
        MessageBox.Show(e);
    }

    public void RequestBizBuyItem(object param)
    {
        ChatRequester.RequestPlayerBizBuyDaily((ChatRequester._DayShopBuyItem)param);
    }
}
