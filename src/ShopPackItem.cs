/*
 * Fills one shop row for a goods entry that is a pack, showing its name, icons, prices, flags and
 * up to Items.Length contained items, and sends a buy click to the player data. SetData is the
 * entry point. It stores the provider and runs a full repaint through _Update_Static, but skips
 * the repaint when the same provider object arrives again within half a second. UpdateUI redraws
 * only the purchase button and the limit label from whatever SetData stored. Each method casts the
 * stored provider to ShopGoodsItemData and does nothing when that cast fails.
 */
using System;
using BaseData;
using CSVData;
using Gameplay;
using UISystem;
using UnityEngine;

public class ShopPackItem : EndlessItem
{
	/// <summary>
	/// Kept as the interface and cast to ShopGoodsItemData at each use, so a provider of any other
	/// type turns every method below into a no-op.
	/// </summary>
	private IEndlessDataProvider mShopGoodsItemData;
	/// <summary>
	/// Real time in seconds since startup of the last full repaint; SetData compares against it to
	/// throttle repeated calls.
	/// </summary>
	private float mUpdateTimer;
	public UILabel Name;
	public UISprite Icon;
	public UISprite ColorIcon;
	public GameObject OriginalPriceRoot;
	public UILabel OriginalPrice;
	public UISprite OriginalPriceLine;
	public UISprite CurrencyType;
	public UILabel CurPrice;
	public UIButton PurchaseBtn;
	public UILabel PurchaseBtnText;
	public GameObject AdvFlagRoot;
	public UILabel AdvFlag;
	public GameObject DiscountRoot;
	public UILabel Discount;
	public GameObject DiscountTimeRoot;
	public UILabel DiscountTime;
	public GameObject PuchaseLimitRoot;
	public UILabel PuchaseLimit;
	/// <summary>
	/// Slots for the pack's contents, filled from index 0 upward; any slot past the pack's entry
	/// count is hidden.
	/// </summary>
	public _Item[] Items;

	public override void SetData(IEndlessDataProvider inData)
	{
		// Skips only when both the object and the timing match. For example, data set at 10.0 s
		// and passed again at 10.3 s is skipped, but the same object at 10.6 s repaints. A
		// different provider repaints at any time. ReferenceEquals tests identity, so a new object
		// with equal contents still repaints.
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
			UITools.FillSprite(this.ColorIcon, UILogicUtil.GetItemBackIconString_Horizontal(data.ItemULid));
			// Each optional block below follows one rule: a null or empty string hides its root
			// object; otherwise the root is shown and its label filled.
			string originalPriceString = data.GetOriginalPriceString();
			if (string.IsNullOrEmpty(originalPriceString))
			{
				UITools.SetActive(this.OriginalPriceRoot, false);
			}
			else
			{
				UITools.SetActive(this.OriginalPriceRoot, true);
				UITools.FillLabel(this.OriginalPrice, originalPriceString);
				// The strike line is sized from the label after the text is filled, so it spans
				// the whole price; swapping these two calls would size it to the old text.
				UITools.SetWidgetWidth(this.OriginalPriceLine, UITools.GetWidgetWidth(this.OriginalPrice));
			}
			UITools.FillSprite(this.CurrencyType, UILogicUtil.GetGameCurrencyTypeString(data.CostType));
			UITools.FillLabel(this.CurPrice, data.GetCurPrice());
			// The button's enabled state and caption both follow IsPuchaseLimited; UpdateUI
			// repeats this exact block, so edits must be made in both places.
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
			// num is shared by both loops: the first fills slots 0 to k-1, and the second hides
			// the rest from k on. If no pack row is found, num stays 0 and every slot is hidden.
			int num = 0;
			ItemPackCSV.ItemPackData packItem = ItemPackCSV.Instance.GetItem(data.ItemTypeId);
			if (packItem != null)
			{
				// Stops at the shorter of TypeIdList and Items. With 5 entries and 4 slots, 4 are
				// shown; with 2 entries and 4 slots, 2 are shown and 2 hidden. IdList and
				// CountList are read at the same index, so they must be at least as long as
				// TypeIdList.
				while ((num < packItem.TypeIdList.Count) && (num < this.Items.Length))
				{
					UITools.SetActive(this.Items[num].Root, true);
					uint itemULId = packItem.IdList[num];
					uint itemTypeId = packItem.TypeIdList[num];
					ItemBaseData itemData = ItemBaseCsv.Instance.GetItemData(itemTypeId);
					// With no base row for the type, the slot keeps its previous icon and
					// background, while its count and tip are still rewritten.
					if (itemData != null)
					{
						UITools.FillSprite(this.Items[num].Icon, itemData.IconPath);
						UITools.FillSprite(this.Items[num].BG, UILogicUtil.GetItemBackIconString_Square(itemULId));
					}
					UITools.FillLabel(this.Items[num].Count, packItem.CountList[num]);
					// The tip receives the per-entry ULid from IdList, not the type id used for
					// the icon.
					this.Items[num].TipTrigger.SetItemULId(itemULId);
					num++;
				}
			}
			while (num < this.Items.Length)
			{
				UITools.SetActive(this.Items[num].Root, false);
				num++;
			}
		}
	}

	/// <summary>
	/// Lighter refresh for state that can change while the row stays visible. Only the button and
	/// the purchase limit are rewritten; name, prices and pack contents keep what the last full
	/// repaint drew.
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
	/// Asks the player data to buy one unit of the stored goods, passing true as the second
	/// argument.
	/// </summary>
	public void OnClickBuyBtn()
	{
		ShopGoodsItemData data = this.mShopGoodsItemData as ShopGoodsItemData;
		if (data == null)
		{
		}
		else
		{
			bool flag = Gameplay.GameContext.GetPlayerData().RequestBuyGoods(new ShopBuyParam(data, 1u), true);
		}
	}

	/// <summary>
	/// Per-slot widget bundle; Serializable lets Unity show and assign its fields in the inspector
	/// as array elements.
	/// </summary>
	[Serializable]
	public class _Item
	{
		public GameObject Root;
		public UISprite BG;
		public UISprite Icon;
		public UILabel Count;
		public ItemTipTrigger TipTrigger;
	}
}
