/*
 * Renders one shop entry from a ShopItemData and runs its purchase flow. SetData fills the name,
 * grade, star colour, type text, power, icons, count, validity time and price, and stores the
 * entry in Info. It reads the ShopPanel behaviour to decide how power is computed. ConvertTime
 * must run before RefreshTimeText because it leaves the unit in timeType for the text key. The buy
 * button checks purchase limits and currency, then opens a confirmation box whose callback sends a
 * single-item buy request carrying Info.Index; the details button hands Info to the tips panel.
 */
using System;
using CSVData;
using Gameplay;
using UISystem;
using UnityEngine;

public class ShopItem : UIGridChildItem, ObNPMemberBase
{
    public GameObject CountObj;

    /// <summary>
    /// Currency icons indexed by GetMoneyIconIndex; ShowMoneyIcon activates at most one and hides
    /// the rest, so every slot must be assigned.
    /// </summary>
    public GameObject[] MoneyIcon1 = new GameObject[5];

    public UILabel PlusCount;

    public UILabel ItemName;

    public UISprite ItemImage;

    public UISprite ADIcon;

    public UILabel TimeLimit;

    public GameObject TimeObj;

    public UILabel ItemCount;

    public UILabel ItemType;

    public UILabel GunFullpowerText;

    public UILabel GunFullPower;

    public UISprite ItemGrade;

    public UISprite ItemColor;

    public GameObject LimitObj;

    public UILabel LimitText;

    public UILabel PriceText1;

    public UILabel BuyBtnText;

    public GameObject CurrentWeaponstar;

    public GameObject FullWeaponStar;

    public UILabel CurrentStar;

    public UILabel Fullstar;

    public UILabel ItemDescription;

    public UILabel labelPlus;

    public UILocalize locaPower;

    public UILocalize TimeTxt;

    public UISprite StarSprite;

    public UILocalize locatize;

    public UILocalize nameLocatize;

    public UILocalize machineLocatize;

    /// <summary>
    /// The entry last passed to SetData; read by the buy and details handlers and compared against
    /// new data to detect an unchanged entry.
    /// </summary>
    public ShopItemData Info;

    /// <summary>
    /// Unit chosen by the last ConvertTime call and read by RefreshTimeText to pick the unit text
    /// key.
    /// </summary>
    private ShopItem.TimeType timeType;

    /// <summary>
    /// Does nothing for null. Info is replaced before the ItemData check, so an entry with no
    /// ItemData is still stored even though no widgets are filled.
    /// </summary>
    public void SetData(ShopItemData item)
    {
        if (item != null)
        {
            if (this.Info != null)
            {
                // When the new data matches the current Info field by field, the item is hidden
                // and left unfilled rather than redrawn.
                if (this.CompareShopItemData(this.Info, item))
                {
                    base.gameObject.SetActive(false);
                    return;
                }
            }
            this.Info = item;
            if (item.ItemData == null)
            {
                Debug.LogError("item=");
                return;
            }
            this.ItemName.text = item.ItemData.GetName();
            if (this.nameLocatize != null)
            {
                this.nameLocatize.Refresh();
                this.nameLocatize.key = item.ItemData.GetName();
            }
            this.BuyBtnText.text = StaticText.LoadString(StaticText.TextType.BUY_ITEM);
            base.gameObject.SetActive(true);
            if (this.ItemGrade != null)
            {
                UITools.FillSprite(this.ItemGrade, item.ItemData.GetGradeSprite());
            }
            // The star colour sprite comes from an equip item built from the type id, using the
            // entry's StarCount.
            EquipItem equipItem = EquipItem.Create(item.ItemTypeId);
            if (BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().CurrentCheckType == Define.EquipMercenaryCardType)
            {
                UITools.FillSprite(this.ItemColor, equipItem.GetStarColorSprite((int)item.StarCount));
            }
            else
            {
                UITools.FillSprite(this.ItemColor, equipItem.GetStarColorSprite((int)item.StarCount));
            }
            if (this.locatize != null)
            {
                this.locatize.Refresh();
            }
            // Star fragments set a description key instead of a type name; other items fill both
            // the machine localizer key and the ItemType label.
            if (item.ItemData.ItemType == ItemBase.ES_ItemType.E_ItemType_StarFragment)
            {
                if (this.locatize != null)
                {
                    this.locatize.key = item.ItemData.GetDescKey();
                }
            }
            else
            {
                if (this.machineLocatize != null)
                {
                    this.machineLocatize.key = item.ItemData.GetTypeName();
                }
                this.ItemType.text = item.ItemData.GetTypeName();
            }
            this.RefreshStar(item);
            // For mercenaries in the fragment source, power is that of the mercenary's default
            // armor and the power caption switches to the mercenary key; every other item uses the
            // full power from ItemEquipCsv.
            if (BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().SelectedIndex == (int)ShopBhvr.Source.Fragment && BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().CurrentGiftBagType == (int)ShopBhvr.Category.ItemMercenary)
            {
                EquipItem defautArmor = MercenaryInfoCsv.Instance.GetMercenaryDataByTid(item.ItemTypeId).DefautArmor;
                EquipItem pay = EquipItem.Build(defautArmor, 1u);
                this.GunFullPower.text = pay.GetPower().ToString();
                this.locaPower.key = "labelMercenaryPower";
            }
            else
            {
                this.GunFullPower.text = ItemEquipCsv.Instance.GetFullPower(item).ToString();
            }
            UITools.FillSprite(this.ItemImage, item.ItemData.Icon);
            UITools.FillSprite(this.ADIcon, item.ADIconName);
            this.ItemCount.text = item.Count.ToString();
            // The count badge appears only for stacks of more than one, e.g. Count 3 shows it and
            // Count 1 hides it.
            if (item.Count > 1)
            {
                this.CountObj.SetActive(true);
            }
            else
            {
                this.CountObj.SetActive(false);
            }
            // The limit widget is always hidden here, whatever the item data.
            NGUITools.SetActive(this.LimitObj, false);
            // Validity comes from the base item table rather than from ShopItemData; items with
            // ValidSeconds of zero get no time widget.
            ItemBaseData itemData = ItemBaseCsv.Instance.GetItemData(item.ItemTypeId);
            if (itemData != null)
            {
                if (this.TimeObj != null)
                {
                    GameObject gameObject = this.TimeObj;
                    bool flag;
                    if (itemData.ValidSeconds > 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    gameObject.SetActive(flag);
                }
                if (itemData.ValidSeconds > 0)
                {
                    if (this.TimeLimit != null)
                    {
                        // ConvertTime sets timeType as a side effect, so RefreshTimeText has to
                        // come after it for the unit to match the number.
                        this.TimeLimit.text = this.ConvertTime(itemData.ValidSeconds).ToString();
                        this.RefreshTimeText();
                    }
                }
            }
            else
            {
                Debug.LogError("ItemData = null ");
            }
            // The label shows Money, while the affordability checks in OnClickBuyBtn use Cost.
            this.PriceText1.text = item.Money.ToString();
            this.ShowMoneyIcon(this.GetMoneyIconIndex(item.CostType));
        }
    }

    /// <summary>
    /// Reduces seconds to a single whole count in the largest nonzero unit and drops the remainder.
    /// Example: 90061 gives day with 1; 7200 gives 0 days, so hour with 2; 59 gives minute with 0,
    /// since anything under a minute truncates to zero.
    /// </summary>
    private uint ConvertTime(uint a)
    {
        uint num = a / 86400u;
        uint num2 = a % 86400u / 3600u;
        uint num3 = a % 86400u % 3600u / 60u;
        if (num > 0u)
        {
            this.timeType = ShopItem.TimeType.day;
            return num;
        }
        if (num2 > 0u)
        {
            this.timeType = ShopItem.TimeType.hour;
            return num2;
        }
        this.timeType = ShopItem.TimeType.minute;
        return num3;
    }

    /// <summary>
    /// Maps the unit left by ConvertTime to a localization key; it does not touch the number in
    /// TimeLimit.
    /// </summary>
    private void RefreshTimeText()
    {
        switch (this.timeType)
        {
            case ShopItem.TimeType.day:
                this.TimeTxt.key = "v_days";
                break;
            case ShopItem.TimeType.hour:
                this.TimeTxt.key = "v_hour";
                break;
            case ShopItem.TimeType.minute:
                this.TimeTxt.key = "v_minute";
                break;
        }
    }

    /// <summary>
    /// Money and Real map to slot 2, Coin to 3, and Exp and Ticket to 4. Every other family, listed
    /// or not, maps to slot 0, and slot 1 is never returned.
    /// </summary>
    private int GetMoneyIconIndex(ECoinFamily a)
    {
        switch (a)
        {
            case ECoinFamily.E_CoinFamily_Real:
            case ECoinFamily.E_CoinFamily_Money:
                return 2;
            case ECoinFamily.E_CoinFamily_Coin:
                return 3;
            case ECoinFamily.E_CoinFamily_Exp:
            case ECoinFamily.E_CoinFamily_Ticket:
                return 4;
            case ECoinFamily.E_CoinFamily_Energy:
            case ECoinFamily.E_CoinFamily_PCard:
            case ECoinFamily.E_CoinFamily_QCard:
            case ECoinFamily.E_CoinFamily_RCard:
            case ECoinFamily.E_CoinFamily_Power:
            case ECoinFamily.E_CoinFamily_Limit:
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// Star and level here are decoded from ItemULid through ItemTypeUtil, whereas RefreshStar uses
    /// the Star field.
    /// </summary>
    private uint GetStar(ShopItemData a)
    {
        return ItemTypeUtil.GetStarByItemULid(a.ItemULid);
    }

    private uint GetLevel(ShopItemData a)
    {
        return ItemTypeUtil.GetLevelByItemULid(a.ItemULid);
    }

    private void RefreshStar(ShopItemData a)
    {
        this.SetStarSprite(a.Star);
    }

    /// <summary>
    /// An index outside the array hides every icon.
    /// </summary>
    private void ShowMoneyIcon(int a)
    {
        for (int i = 0; i < this.MoneyIcon1.Length; i++)
        {
            if (i == a)
            {
                this.MoneyIcon1[i].SetActive(true);
            }
            else
            {
                this.MoneyIcon1[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stops with a notice when a capped item (MaxBuyNum nonzero) has reached its limit for this
    /// Index. For Money, Coin and Ticket costs, a shortfall ends the click with no dialog here.
    /// Other cost types skip the check and pass an empty cost phrase into the confirmation text.
    /// </summary>
    public void OnClickBuyBtn()
    {
        if (this.Info == null)
        {
            return;
        }
        if (this.Info.MaxBuyNum != 0)
        {
            if (GameContext.GetPlayerData().IsReachMaxBuyNum(this.Info.Index))
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.GIFT_BAG_NO_BUY_COUNT));
                return;
            }
        }
        string empty = string.Empty;
        if (this.Info.CostType == ECoinFamily.E_CoinFamily_Money)
        {
            if (GameContext.GetPlayerData().IsMonyShort((int)this.Info.Cost))
            {
                return;
            }
            empty = string.Format(StaticText.LoadString(StaticText.TextType.USEOTHERCOIN1), this.Info.Cost);
        }
        else if (this.Info.CostType == ECoinFamily.E_CoinFamily_Coin)
        {
            if (GameContext.GetPlayerData().IsCoinShort((int)this.Info.Cost))
            {
                return;
            }
            empty = string.Format(StaticText.LoadString(StaticText.TextType.USEOTHERCOIN2), this.Info.Cost);
        }
        else if (this.Info.CostType == ECoinFamily.E_CoinFamily_Ticket)
        {
            if (GameContext.GetPlayerData().IsFeatsShort((int)this.Info.Cost))
            {
                return;
            }
            empty = string.Format(StaticText.LoadString(StaticText.TextType.USEOTHERCOIN3), this.Info.Cost);
        }
        string message = string.Format(StaticText.LoadString(StaticText.TextType.BUY_ITEM_MESSAGEBOX), this.Info.ItemData.GetName(), empty);
        // Info.Index travels as the callback parameter, which RequestBizBuyItem casts back to
        // uint.
        MessageBox.Show(new MessageBox.Event(message, new MessageBox.MessageBoxCallBack(this.RequestBizBuyItem), null, (uint)this.Info.Index, true, string.Empty, string.Empty));
    }

    /// <summary>
    /// Marks the purchase as single before sending, then requests quantity 1 of the index passed
    /// from the confirmation box.
    /// </summary>
    public void RequestBizBuyItem(object param)
    {
        GameContext.GetPlayerData().BuyType = EBuyType.EBT_Single;
        ChatRequester.RequestBuyItem((uint)param, 1u);
    }

    public void OnClickDetails()
    {
        BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>.GetInstance().Show(this.Info);
    }

    /// <summary>
    /// Compares every listed field plus ItemData through CompareTo, so both entries need non-null
    /// ItemData.
    /// </summary>
    public bool CompareShopItemData(ShopItemData info, ShopItemData item)
    {
        return info.Index == item.Index && info.ItemULid == item.ItemULid && info.ItemTypeId == item.ItemTypeId && info.ItemLevel == item.ItemLevel && info.Count == item.Count && info.Cost == item.Cost && info.CostType == item.CostType && info.Money == item.Money && info.Coin == item.Coin && info.Feats == item.Feats && info.MaxBuyNum == item.MaxBuyNum && info.ADIconName == item.ADIconName && info.ItemData.CompareTo(item.ItemData) == 0 && info.Star == item.Star;
    }

    private void SetStarSprite(uint a)
    {
        // Example: a star value of 3 yields the sprite name CommonIcon_star_s_3; StarSprite is
        // optional and skipped when unassigned.
        string spriteName = string.Format("CommonIcon_star_s_{0}", a);
        if (this.StarSprite != null)
        {
            UITools.FillSprite(this.StarSprite, spriteName);
        }
    }

    private enum TimeType
    {
        day = 0,
        hour = 1,
        minute = 2
    }
}
