/*
 * Shows one daily shop good, a BaseData.ShopGoodsItemData, in an endless list: name, icon, quality
 * background, currency, price, count, purchase state and limit text. SetData skips a repeated call
 * with the same provider within 0.02 seconds of real time; otherwise it stores the provider and
 * rebuilds everything in RefreshAllUI. UpdateUI refreshes only the purchase state and limit text.
 * OnClickBuyBtn requests one unit through Global.mSingleton, and OnClickDetails opens the NPC shop
 * tips window with the data.
 */
using System;
using Framework.ObjectPool;
using UnityEngine;
using GameResource;
using GameCore;
using Utility;
using CSCommon.CSDefine;
using GameLogic;
using UISystem;
using Protocol;

/// <summary>
/// 每日商店物品 Item
/// </summary>
public class DailyShopPropItem : EndlessItem
{
    /// <summary>
    /// 物品名字
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 物品图标
    /// </summary>
    public UISprite Icon;

    /// <summary>
    /// 物品品质显示背景图，如说橙色或者粉色
    /// </summary>
    public UISprite BackColorIcon;

    /// <summary>
    /// 价格标签
    /// </summary>
    public UISprite CurrencyType;

    /// <summary>
    /// 当前价格
    /// </summary>
    public UILabel CurPrice;

    /// <summary>
    /// 个数的Label所在的Root，隔空触发鼠标显示tips用。
    /// </summary>
    public GameObject CountRoot;

    /// <summary>
    /// 当前个数
    /// </summary>
    public UILabel Count;

    /// <summary>
    /// 购买按钮对象
    /// </summary>
    public GameObject PurchaseBtnObj;

    /// <summary>
    /// 已经购买过的标志对象
    /// </summary>
    public GameObject PurchasedFlagObj;

    /// <summary>
    /// 限购数对象
    /// </summary>
    public GameObject PuchaseLimitRoot;

    /// <summary>
    /// 当前的限购数
    /// </summary>
    public UILabel PuchaseLimit;

    /// <summary>
    /// 数据
    /// </summary>
    private IEndlessDataProvider _EndlessData;

    /// <summary>
    /// 设置更新时间戳。
    /// </summary>
    private float _updateTime;

    public IEndlessDataProvider Data
    {
        get { return _EndlessData; }
    }

    //IEndlessDataProvider是一个IEndless传出的泛型参数，这个传出的参数决定这个Item上应该拥有什么类型的数据
    public override void SetData(IEndlessDataProvider inData)
    {
        // Same provider within 0.02 s of the last refresh returns early; with a refresh at 10.000,
        // a call at 10.015 is skipped and one at 10.025 refreshes. A different provider always
        // refreshes.
        if (_EndlessData == inData)
        {
            // Time.realtimeSinceStartup ignores the time scale, so the window holds even while the
            // game is paused.
            if (Time.realtimeSinceStartup - _updateTime < 0.02f)
            {
                return;
            }
        }

        _EndlessData = inData;
        // Only refreshes move the timestamp, so skipped calls do not extend the window.
        _updateTime = Time.realtimeSinceStartup;
        RefreshAllUI();
    }

    void RefreshAllUI()
    {
        // A provider of another type returns here after it and the timestamp were already stored,
        // so the UI keeps its previous contents.
        BaseData.ShopGoodsItemData data = _EndlessData as BaseData.ShopGoodsItemData;

        if (data == null)
        {
            return;
        }

        UITools.FillLabel(Name, data.ItemData.GetName());
        UITools.FillSprite(Icon, data.ItemData.szIconName);
        UITools.FillSprite(BackColorIcon, UILogicUtil.GetItemBackIconString_Horizontal(data.ItemULid));
        UITools.FillSprite(CurrencyType, UILogicUtil.GetGameCurrencyTypeString(data.CostType));
        UITools.FillLabel(CurPrice, data.GetCurPrice());

        //对装备类道具显示的处理
        if (data.Star == 0)
        {
            UITools.SetActive(CountRoot, true);
            UITools.FillLabel(Count, data.Count);
        }
        else
        {
            UITools.SetActive(CountRoot, false);
        }


        // A good at its purchase limit hides the buy button and shows the purchased flag.
        if (data.IsPuchaseLimited())
        {
            UITools.SetActive(PurchaseBtnObj, false);
            UITools.SetActive(PurchasedFlagObj, true);
        }
        else
        {
            UITools.SetActive(PurchaseBtnObj, true);
            UITools.SetActive(PurchasedFlagObj, false);
        }

        string stringPuchaseLimit = data.GetPuchaseLimitString();
        // A null or empty limit string hides the limit row.
        if (string.IsNullOrEmpty(stringPuchaseLimit))
        {
            UITools.SetActive(PuchaseLimitRoot, false);
        }
        else
        {
            UITools.SetActive(PuchaseLimitRoot, true);
            UITools.FillLabel(PuchaseLimit, stringPuchaseLimit);
        }

    }

    /// <summary>
    /// Repeats only the purchase-state and limit part of RefreshAllUI; name, icon and price stay as
    /// they are.
    /// </summary>
    public override void UpdateUI()
    {
        BaseData.ShopGoodsItemData data = _EndlessData as BaseData.ShopGoodsItemData;

        if (data == null)
        {
            return;
        }

        if (data.IsPuchaseLimited())
        {
            UITools.SetActive(PurchaseBtnObj, false);
            UITools.SetActive(PurchasedFlagObj, true);
        }
        else
        {
            UITools.SetActive(PurchaseBtnObj, true);
            UITools.SetActive(PurchasedFlagObj, false);
        }

        string stringPuchaseLimit = data.GetPuchaseLimitString();
        if (string.IsNullOrEmpty(stringPuchaseLimit))
        {
            UITools.SetActive(PuchaseLimitRoot, false);
        }
        else
        {
            UITools.SetActive(PuchaseLimitRoot, true);
            UITools.FillLabel(PuchaseLimit, stringPuchaseLimit);
        }

    }

    /// <summary>
    /// 抛出购买Btn的点击事件
    /// </summary>
    public void OnClickBuyBtn()
    {
        BaseData.ShopGoodsItemData data = _EndlessData as BaseData.ShopGoodsItemData;

        if (data == null)
        {
            return;
        }
        // Each click buys a fixed quantity of 1.
        bool b = Global.mSingleton.RequestPurchaseGoods(new BaseData.ShopBuyParam(data, 1));
    }

    /// <summary>
    /// 抛出点击了详情的消息。
    /// </summary>
    public void OnClickDetails()
    {
        BaseData.ShopGoodsItemData data = _EndlessData as BaseData.ShopGoodsItemData;

        if (data == null)
        {
            return;
        }
        // The whole goods data goes to the tips window.
        UIManager.Instance.EventTrigger(UIID.UI_ID_NpcShopTips, NpcShopTipsBhvr.GroupKey.OnShow, data);
    }


}
