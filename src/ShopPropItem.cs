/*
 * Fills one shop row for a single goods entry with its name, icon, quantity, prices, flags and
 * purchase state, and routes buy and details clicks. Data arrives through SetData, which stores
 * the provider and does a full repaint in _Update_Static unless the same object arrived less than
 * half a second earlier. UpdateUI later refreshes only the button and the purchase-limit label
 * from the stored data. Each method casts the stored provider to ShopGoodsItemData and does
 * nothing when the cast fails.
 */
using System;
using BaseData;
using UISystem;
using UnityEngine;

public class ShopPropItem : EndlessItem
{
	/// <summary>
	/// Held as the interface and cast at each use; a provider that is not ShopGoodsItemData leaves
	/// the row untouched.
	/// </summary>
	private IEndlessDataProvider mShopGoodsItemData;
	/// <summary>
	/// Time of the last full repaint, in real seconds since startup, used to drop repeated SetData
	/// calls.
	/// </summary>
	private float mUpdateTimer;
	public UILabel Name;
	public UISprite Icon;
	public GameObject CountRoot;
	public UILabel Count;
	public UISprite CurrencyType;
	public UILabel CurPrice;
	public UIButton PurchaseBtn;
	public UILabel PurchaseBtnText;
	public GameObject OriginalPriceRoot;
	public UILabel OriginalPrice;
	public UISprite OriginalPriceLine;
	public GameObject AdvFlagRoot;
	public UILabel AdvFlag;
	public GameObject DiscountRoot;
	public UILabel Discount;
	public GameObject DiscountTimeRoot;
	public UILabel DiscountTime;
	public GameObject PuchaseLimitRoot;
	public UILabel PuchaseLimit;

	public override void SetData(IEndlessDataProvider inData)
	{
		// The repaint is skipped only for the identical object within 0.5 s. For example, set at
		// 4.0 s, a repeat at 4.2 s is ignored and one at 4.5 s repaints. A different provider
		// always repaints, even with equal contents.
		if (ReferenceEquals(this.mShopGoodsItemData, inData) && (Time.realtimeSinceStartup - this.mUpdateTimer < 0.5f))
		{
		}
		else
		{
			this.mShopGoodsItemData = inData;
			this.mUpdateTimer = Time.realtimeSinceStartup;
			this._Update_Static();
		}
	}

	private void _Update_Static()
	{
		ShopGoodsItemData data = this.mShopGoodsItemData as ShopGoodsItemData;
		if (data == null)
		{
		}
		else
		{
			UITools.FillLabel(this.Name, data.ItemData.GetName());
			UITools.FillSprite(this.Icon, data.ItemData.IconPath);
			// The quantity block is shown unconditionally, unlike the optional blocks further down
			// that hide on an empty string.
			UITools.SetActive(this.CountRoot, true);
			UITools.FillLabel(this.Count, data.Count);
			UITools.FillSprite(this.CurrencyType, UILogicUtil.GetGameCurrencyTypeString(data.CostType));
			UITools.FillLabel(this.CurPrice, data.GetCurPrice());
			// A null or empty original price hides the strike-through group; otherwise the group
			// is shown with the old price.
			string originalPriceString = data.GetOriginalPriceString();
			if (string.IsNullOrEmpty(originalPriceString))
			{
				UITools.SetActive(this.OriginalPriceRoot, false);
			}
			else
			{
				UITools.SetActive(this.OriginalPriceRoot, true);
				UITools.FillLabel(this.OriginalPrice, originalPriceString);
				// The line width is read from the label only after it is filled, so the strike
				// spans the new text; the order of these two calls matters.
				UITools.SetWidgetWidth(this.OriginalPriceLine, UITools.GetWidgetWidth(this.OriginalPrice));
			}
			// Button state and caption follow IsPuchaseLimited; the same block appears in UpdateUI
			// and the two must be kept identical.
			if (data.IsPuchaseLimited())
			{
				this.PurchaseBtn.isEnabled = true;
				UITools.FillLabel(this.PurchaseBtnText, StaticText.LoadString(StaticText.TextType.PurchaseAction_Purchase));
			}
			else
			{
				this.PurchaseBtn.isEnabled = false;
				UITools.FillLabel(this.PurchaseBtnText, StaticText.LoadString(StaticText.TextType.PurchaseAction_Unavailable));
			}
			string advFlagString = data.GetAdvFlagString();
			if (string.IsNullOrEmpty(advFlagString))
			{
				UITools.SetActive(this.AdvFlagRoot, false);
			}
			else
			{
				UITools.SetActive(this.AdvFlagRoot, true);
				UITools.FillLabel(this.AdvFlag, advFlagString);
			}
			string discountString = data.GetDiscountString();
			if (string.IsNullOrEmpty(discountString))
			{
				UITools.SetActive(this.DiscountRoot, false);
			}
			else
			{
				UITools.SetActive(this.DiscountRoot, true);
				UITools.FillLabel(this.Discount, discountString);
			}
			string discountTimeString = data.GetDiscountTimeString();
			if (string.IsNullOrEmpty(discountTimeString))
			{
				UITools.SetActive(this.DiscountTimeRoot, false);
			}
			else
			{
				UITools.SetActive(this.DiscountTimeRoot, true);
				UITools.FillLabel(this.DiscountTime, discountTimeString);
			}
			string puchaseLimitString = data.GetPuchaseLimitString();
			if (string.IsNullOrEmpty(puchaseLimitString))
			{
				UITools.SetActive(this.PuchaseLimitRoot, false);
			}
			else
			{
				UITools.SetActive(this.PuchaseLimitRoot, true);
				UITools.FillLabel(this.PuchaseLimit, puchaseLimitString);
			}
		}
	}

	/// <summary>
	/// Partial refresh that rewrites only the button and the purchase-limit label; name, count,
	/// prices and flags stay as last drawn.
	/// </summary>
	public override void UpdateUI()
	{
		ShopGoodsItemData data = this.mShopGoodsItemData as ShopGoodsItemData;
		if (data == null)
		{
		}
		else
		{
			if (data.IsPuchaseLimited())
			{
				this.PurchaseBtn.isEnabled = true;
				UITools.FillLabel(this.PurchaseBtnText, StaticText.LoadString(StaticText.TextType.PurchaseAction_Purchase));
			}
			else
			{
				this.PurchaseBtn.isEnabled = false;
				UITools.FillLabel(this.PurchaseBtnText, StaticText.LoadString(StaticText.TextType.PurchaseAction_Unavailable));
			}
			string puchaseLimitString = data.GetPuchaseLimitString();
			if (string.IsNullOrEmpty(puchaseLimitString))
			{
				UITools.SetActive(this.PuchaseLimitRoot, false);
			}
			else
			{
				UITools.SetActive(this.PuchaseLimitRoot, true);
				UITools.FillLabel(this.PuchaseLimit, puchaseLimitString);
			}
		}
	}

	/// <summary>
	/// Requests a purchase of one unit of the stored goods through the player data, with true as
	/// the second argument.
	/// </summary>
	public void OnClickBuyBtn()
	{
		ShopGoodsItemData data = this.mShopGoodsItemData as ShopGoodsItemData;
		if (data == null)
		{
		}
		else
		{
			Gameplay.GameContext.GetPlayerData().RequestBuyGoods(new ShopBuyParam(data, 1u), true);
		}
	}

	/// <summary>
	/// Hands the whole goods data to the tips behaviour obtained from BehaviourLocator so it can
	/// show this entry.
	/// </summary>
	public void OnClickDetails()
	{
		ShopGoodsItemData data = this.mShopGoodsItemData as ShopGoodsItemData;
		if (data == null)
		{
		}
		else
		{
			Gameplay.BehaviourLocator<Gameplay.NpcShopTips, NpcShopTipsBhvr>.GetInstance().ShowGoods(data);
		}
	}
}
