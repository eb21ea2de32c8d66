/*
 * Tracks how many experience cards of each family the player queues to feed into the selected
 * equipment, previews the resulting experience and level, and sends the level-up request. Button
 * handlers send a click to AddOrSubCard for one step, and a long press to BeginPressTick. After
 * that, Tick, called each frame, keeps stepping the active family until the press handler calls
 * EndPressTick or a removal reaches zero. The counts in expCardToUse are shared by these paths and
 * drive the preview, the labels, the remove buttons and the packet. OnLevelUpClick and
 * OnQuickLevelUp send the counts and then clear them.
 */
using UnityEngine;
using CSVData;
using UISystem;
using Gameplay;

public class EquipEnhanceLvlUpCtrl
{
	/// <summary>
	/// Window view whose labels, progress bar and remove buttons this controller writes.
	/// </summary>
	private EquipEnhanceBhvr ui;
	/// <summary>
	/// True while a hold is active; Tick steps only while it is set, and AddOrSubCard and
	/// BeginPressTick ignore input while it is set.
	/// </summary>
	private bool isPressed;
	/// <summary>
	/// Family and direction of the active hold, set by BeginPressTick; EndPressTick compares
	/// against both, so only the matching release ends the hold.
	/// </summary>
	private EEquipExpFamily curExpType;
	private EPressType curPressType;
	/// <summary>
	/// Stack count of the held family's front item, captured when the hold begins; held adds stop
	/// once the queued count reaches it.
	/// </summary>
	private uint availableExpCard;
	/// <summary>
	/// Seconds since the last held step; reset to 0 after each step.
	/// </summary>
	private float timeDuration;
	/// <summary>
	/// MaxExp of the selected item, captured when the hold begins; held adds stop once the queued
	/// card experience reaches it.
	/// </summary>
	private uint upToMaxLevelExp;
	/// <summary>
	/// Seconds since the hold began; reset only when the hold ends, so it holds back just the first
	/// step.
	/// </summary>
	private float curInterval;
	//当前装备提升等级所使用的材料列表
	private uint[] expCardToUse = new uint[EquipStore.FAMILY_COUNT];
	/// <summary>
	/// Gap between held steps; timeIntervalSecs below delays only the first step of a hold.
	/// </summary>
	private float timePerCardSecs = 0.1f;
	private float timeIntervalSecs = 0.5f;

	public EquipEnhanceLvlUpCtrl(EquipEnhanceBhvr ui)
	{
		this.ui = ui;
	}

	/// <summary>
	/// Read on every access from the enhance window, so it follows whichever item that window holds
	/// now and may be null.
	/// </summary>
	private EquipItem selectedItem
	{
		get
		{
			return BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().CurrItem;
		}
	}

	/// <summary>
	/// Drops queued cards and hold state when the panel hides, then redraws for the selected item,
	/// if there is one.
	/// </summary>
	public void OnHide()
	{
		ResetVariables();
		UpdateUI();
	}

	private void ResetVariables()
	{
		isPressed = false;
		expCardToUse[(int)EEquipExpFamily.ExpCard01] = 0;
		expCardToUse[(int)EEquipExpFamily.ExpCard02] = 0;
		availableExpCard = 0;
		timeDuration = 0;
		upToMaxLevelExp = 0;
		curInterval = 0;
	}

	/// <summary>
	/// Returns early when no item is selected; otherwise writes the experience text and bar, then
	/// refreshes the stock labels, the projected experience and the remove buttons.
	/// </summary>
	public void UpdateUI()
	{
		if (selectedItem == null)
		{
			return;
		}
		ui.LvlUpCurLvlupNeedExp.text = selectedItem.GetPercentExpLabel();
		ui.LvlUpExpProgressBar.value = selectedItem.ExpProportion;
		SetExpCardNumberLabel();
		CalcuFutureExp();
		ActiveSubBtn();
	}

	/// <summary>
	/// Coin cost of the queued cards: each family's count times its front item's money value, or
	/// DefaultCardCoinValue when the family has no front item. Example: 3 cards at 100 plus 2 cards
	/// of an absent family at a default of 50 cost 3 × 100 + 2 × 50 = 400.
	/// </summary>
	private uint CalCuLevelUpTotalCost()
	{
		EquipItem cardItem = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard01);
		uint card1MoneyCost = cardItem == null ? ItemLevelExp.Instance.DefaultCardCoinValue : cardItem.ItemMoneyValue;
		cardItem = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard02);
		uint card2MoneyCost = cardItem == null ? ItemLevelExp.Instance.DefaultCardCoinValue : cardItem.ItemMoneyValue;
		return card1MoneyCost * expCardToUse[(int)EEquipExpFamily.ExpCard01]
			+ card2MoneyCost * expCardToUse[(int)EEquipExpFamily.ExpCard02];
	}

	public void Tick()
	{
		if (!isPressed) // 长按着才算
		{
			return;
		}

		// Both timers gather frame time. Example: a hold started at 0 s first steps on the frame
		// where curInterval reaches 0.5 s. timeDuration then restarts from 0 while curInterval
		// keeps growing, so later steps come every 0.1 s until the hold ends.
		timeDuration += TimeSource.GetDeltaTime();
		curInterval += TimeSource.GetDeltaTime();
		if (timeDuration >= timePerCardSecs && curInterval >= timeIntervalSecs)
		{
			

			timeDuration = 0;
			if (curPressType == EPressType.PressAdd)
			{
				// Level the item would reach with the cards queued before this step. A held add
				// stops at the player level cap, at the stock in availableExpCard, or once card
				// experience reaches upToMaxLevelExp; the hold stays active even when no card is
				// added.
				uint itemLvl = ItemLevelExp.Instance.GetItemLevelByExp(selectedItem.Exp + CalcuTotalUsingCardExp());
				if (expCardToUse[(int)curExpType] < availableExpCard // 足够多的材料可用
					&& CalcuTotalUsingCardExp() < upToMaxLevelExp
					&& itemLvl < GameContext<InventoryData>.instance.Level*FARMING_STRING.LEVEL_MULTIPLE_SWITCH) // 玩家等级的倍数
				{
					// A held add steps by one, as a held remove does.
					expCardToUse[(int)curExpType] += FARMING_STRING.NUMBER_ONE;
				}
			}
			else
			{
				// A held removal ends its own hold once the count reaches zero, because it passes
				// the active family and direction, which always match.
				if (expCardToUse[(int)curExpType] > FARMING_STRING.NUMBER_ZERO)
				{
					expCardToUse[(int)curExpType] -= FARMING_STRING.NUMBER_ONE;
					if (expCardToUse[(int)curExpType] <= FARMING_STRING.NUMBER_ZERO)
					{
						EndPressTick(curExpType, curPressType);
					}
				}
			}
			// Redraws after every step, whether or not the count changed.
			CalcuFutureExp();
			SetExpCardNumberLabel();
			ActiveSubBtn();
		}		
	}

	/// <summary>
	/// A remove button is visible only while its family has at least one card queued.
	/// </summary>
	private void ActiveSubBtn()
	{
		ui.SubExpCardBtn1.SetActive(expCardToUse[(int)EEquipExpFamily.ExpCard01] > FARMING_STRING.NUMBER_ZERO);
		ui.SubExpCardBtn2.SetActive(expCardToUse[(int)EEquipExpFamily.ExpCard02] > FARMING_STRING.NUMBER_ZERO);
	}

	/// <summary>
	/// Projects experience as the item's current Exp plus all queued card experience, and shows the
	/// label and bar proportion for that total and its level.
	/// </summary>
	private void CalcuFutureExp()
	{
		uint totalExp = CalcuTotalUsingCardExp();
		uint futureExp = selectedItem.Exp + totalExp;
		uint futureExpLevel = ItemLevelExp.Instance.GetItemLevelByExp(futureExp);
		ui.LvlUpCurLvlupNeedExp.text = selectedItem.GetPercentExpLabel(futureExp, futureExpLevel);
		ui.LvlUpExpProgressBar.value = selectedItem.GetExpProportion(futureExp, futureExpLevel);
	}

	// 可使用材料的总经验值
	private uint CalcuTotalUsingCardExp()
	{
		// Each family adds its front item's Exp times its queued count; a family with no front
		// item adds 0 whatever its count. Example: two cards of 100 and one of 250 give 2 × 100 +
		// 1 × 250 = 450.
		uint card1Exp = FARMING_STRING.NUMBER_ZERO;
		uint card2Exp = FARMING_STRING.NUMBER_ZERO;
		EquipItem cardItem = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard01);
		card1Exp = cardItem == null ? FARMING_STRING.NUMBER_ZERO : cardItem.Exp;
		cardItem = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard02);
		card2Exp = cardItem == null ? FARMING_STRING.NUMBER_ZERO : cardItem.Exp;
		return card1Exp * expCardToUse[(int)EEquipExpFamily.ExpCard01]
			+ card2Exp * expCardToUse[(int)EEquipExpFamily.ExpCard02];
	}

	/// <summary>
	/// Shows "queued / owned", such as "2 / 5", while a family has cards queued; otherwise it shows
	/// just the owned stack count, or 0 when there is no front item.
	/// </summary>
	private void SetExpCardNumberLabel()
	{
		EquipItem card1 = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard01);
		uint card1Count = card1 == null ? FARMING_STRING.NUMBER_ZERO : card1.StackCount;
		if (expCardToUse[(int)EEquipExpFamily.ExpCard01] > FARMING_STRING.NUMBER_ZERO)
			ui.CardLeftNumber1.text = string.Format("{0} / {1}", expCardToUse[(int)EEquipExpFamily.ExpCard01], card1Count);
		else
			ui.CardLeftNumber1.text = card1Count.ToString();

		EquipItem card2 = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard02);
		uint card2Count = card2 == null ? FARMING_STRING.NUMBER_ZERO : card2.StackCount;
		if (expCardToUse[(int)EEquipExpFamily.ExpCard02] > FARMING_STRING.NUMBER_ZERO)
			ui.CardLeftNumber2.text = string.Format("{0} / {1}", expCardToUse[(int)EEquipExpFamily.ExpCard02], card2Count);
		else
			ui.CardLeftNumber2.text = card2Count.ToString();
	}

	/// <summary>
	/// Starts a hold after checks. It is ignored if a hold is already active or no item is
	/// selected. An add is refused with a message when the item's present level already meets the
	/// player cap, and any press is refused with a message when the item is masked for sale. A
	/// family with no stock starts nothing and shows no message.
	/// </summary>
	private void BeginPressTick(EEquipExpFamily expCardType, EPressType pressType)
	{
		if (isPressed)
		{
			return;
		}

		if (selectedItem == null)
		{
			return;
		}
		if ((uint)selectedItem.Level >= GameContext<InventoryData>.instance.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH && pressType == EPressType.PressAdd)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_LEVEL));
			return;
		}
		if (selectedItem.IsMaskedForSale)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LOKING));
			return;
		}
		// Stock and MaxExp are captured here and stay fixed for the whole hold.
		EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(expCardType);
		availableExpCard = card == null ? FARMING_STRING.NUMBER_ZERO : card.StackCount;
		if (availableExpCard <= FARMING_STRING.NUMBER_ZERO)
		{
			return;
		}

		curExpType = expCardType;
		curPressType = pressType;
		upToMaxLevelExp = selectedItem.MaxExp;
		
		isPressed = true;
	}

	/// <summary>
	/// Ends the hold only when family and direction match the active ones, so releasing another
	/// button leaves a running hold alone; queued counts are kept.
	/// </summary>
	private void EndPressTick(EEquipExpFamily expCardType, EPressType pressType) // 长按提升等级
	{
		if (curPressType != pressType || expCardType != curExpType)
		{
			return;
		}

		isPressed = false;
		availableExpCard = FARMING_STRING.NUMBER_ZERO;
		upToMaxLevelExp = FARMING_STRING.NUMBER_ZERO;
		timeDuration = FARMING_STRING.NUMBER_ZERO;
		curInterval = FARMING_STRING.NUMBER_ZERO;
	}

	/// <summary>
	/// Single-click path, ignored while a hold runs. An add is refused with a message when the
	/// projected level already meets the player cap, or when queued card experience reaches MaxExp.
	/// </summary>
	private void AddOrSubCard(EEquipExpFamily family, EPressType pressType)
	{
		if (isPressed)
		{
			return;
		}
		if (selectedItem == null)
		{
			return;
		}
		if (selectedItem.IsMaskedForSale)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LOKING));
			return;
		}

		uint itemLvl = ItemLevelExp.Instance.GetItemLevelByExp(selectedItem.Exp + CalcuTotalUsingCardExp());
		if (itemLvl >= GameContext<InventoryData>.instance.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH && (pressType == EPressType.PressAdd)) // 每次只能增加玩家等级的倍数
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_LEVEL));
			return;
		}
		if (CalcuTotalUsingCardExp() >= selectedItem.MaxExp && pressType == EPressType.PressAdd) // 当前累积经验不能超过当前装备最大经验
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_MANLEVEL));
			return;
		}

		// The stock check runs for removals too, so a family without a front item shows the
		// lack-of-material message on either button.
		EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(family);
		uint availableCardNumber = card == null ? FARMING_STRING.NUMBER_ZERO : card.StackCount;
		if (availableCardNumber <= FARMING_STRING.NUMBER_ZERO)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_MAT));
			return;
		}

		if (pressType == EPressType.PressAdd)
		{
			// An add past the stock does nothing, and the guide step is posted only when a card is
			// actually added.
			if (expCardToUse[(int)family] < availableCardNumber)
			{
				NewbieGuide.Instance.PostNextStep(NewbieGuide.GuideEvent.TRIGGER_EQUIP_ENHANCE_APPLY_CARD);
				expCardToUse[(int)family] += FARMING_STRING.NUMBER_ONE;
			}
		}
		else
		{
			if (expCardToUse[(int)family] > FARMING_STRING.NUMBER_ZERO)
			{
				expCardToUse[(int)family] -= FARMING_STRING.NUMBER_ONE;
			}
		}
		CalcuFutureExp();
		SetExpCardNumberLabel();
		ActiveSubBtn();
	}

	/// <summary>
	/// Routes the button's trigger kind: a click makes one step, a long press begins a hold and a
	/// press ends it. The hold paths are skipped while the item is masked for sale, so
	/// BeginPressTick's message is not shown for them.
	/// </summary>
	public void OnAddExpCardClick1(GameObject obj)
	{
		UIMessageTriger msg = obj.GetComponent<UIMessageTriger>();
		if (msg.trigger == global::UIMessageTriger.EventTrigger._onClick) // 单击事件，增加卡片
		{
			AddOrSubCard(EEquipExpFamily.ExpCard01,EPressType.PressAdd);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onLongPress) // 长按事件
		{
			if (!selectedItem.IsMaskedForSale)
			{
				BeginPressTick(EEquipExpFamily.ExpCard01,EPressType.PressAdd);
			}
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onPress) // 按住事件
		{
			if (!selectedItem.IsMaskedForSale)
			{
				EndPressTick(EEquipExpFamily.ExpCard01,EPressType.PressAdd);
			}
		}
	}

	/// <summary>
	/// Same routing for removing family 1 cards, without the masked-for-sale filter; BeginPressTick
	/// and AddOrSubCard still apply their own checks.
	/// </summary>
	public void OnSubExpCardClick1(GameObject obj)
	{
		UIMessageTriger msg = obj.GetComponent<UIMessageTriger>();
		if (msg.trigger == global::UIMessageTriger.EventTrigger._onClick)
		{
			AddOrSubCard(EEquipExpFamily.ExpCard01, EPressType.PressSub);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onLongPress)
		{
			BeginPressTick(EEquipExpFamily.ExpCard01, EPressType.PressSub);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onPress)
		{
			EndPressTick(EEquipExpFamily.ExpCard01, EPressType.PressSub);
		}
	}

	/// <summary>
	/// Family 2 counterpart of OnAddExpCardClick1.
	/// </summary>
	public void OnAddExpCardClick2(GameObject obj)
	{
		UIMessageTriger msg = obj.GetComponent<UIMessageTriger>();
		if (msg.trigger == global::UIMessageTriger.EventTrigger._onClick)
		{
			AddOrSubCard(EEquipExpFamily.ExpCard02, EPressType.PressAdd);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onLongPress)
		{
			if (!selectedItem.IsMaskedForSale)
			{
				BeginPressTick(EEquipExpFamily.ExpCard02, EPressType.PressAdd);
			}
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onPress)
		{
			if (!selectedItem.IsMaskedForSale)
			{
				EndPressTick(EEquipExpFamily.ExpCard02, EPressType.PressAdd);
			}
		}
	}

	/// <summary>
	/// Family 2 counterpart of OnSubExpCardClick1.
	/// </summary>
	public void OnSubExpCardClick2(GameObject obj)
	{
		UIMessageTriger msg = obj.GetComponent<UIMessageTriger>();
		if (msg.trigger == global::UIMessageTriger.EventTrigger._onClick)
		{
			AddOrSubCard(EEquipExpFamily.ExpCard02, EPressType.PressSub);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onLongPress)
		{
			BeginPressTick(EEquipExpFamily.ExpCard02, EPressType.PressSub);
		}
		else if (msg.trigger == global::UIMessageTriger.EventTrigger._onPress)
		{
			EndPressTick(EEquipExpFamily.ExpCard02, EPressType.PressSub);
		}
	}

	/// <summary>
	/// Sends the queued cards after checking the selection, the sale mask, that at least one card
	/// is queued and that the coin cost is covered; a coin shortfall returns without clearing the
	/// counts.
	/// </summary>
	public void OnLevelUpClick()
	{
		if (selectedItem == null)
		{
			return;
		}
		if (selectedItem.IsMaskedForSale)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LOKING));
			return;
		}
		if (expCardToUse[(int)EEquipExpFamily.ExpCard01] + expCardToUse[(int)EEquipExpFamily.ExpCard02] <= FARMING_STRING.NUMBER_ZERO)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_DIDNOT_SELECT));
			return;
		}
		if (GameContext<InventoryData>.instance.IsCoinShort((int)CalCuLevelUpTotalCost()))
		{
			return;
		}

		// Count carries the selected item's Ulid. UlidList has one slot per family but is filled
		// from the front, so with only family 2 queued its entry lands in UlidList[0] and the
		// later slots stay default.
		PlayerUlidAckPacket2 reqEquipLevelUp = new PlayerUlidAckPacket2();
		reqEquipLevelUp.Count = selectedItem.Ulid;
		reqEquipLevelUp.UlidList = new SPlayerUlidNode[EquipStore.FAMILY_COUNT];
		int index = 0;
		for (int i = FARMING_STRING.NUMBER_ZERO; i < EquipStore.FAMILY_COUNT; i+=FARMING_STRING.NUMBER_ONE)
		{
			if (expCardToUse[i] > FARMING_STRING.NUMBER_ZERO)
			{
				reqEquipLevelUp.UlidList[index].mUlid = GameContext<EquipStore>.instance.GetFamilyFrontItem((EEquipExpFamily)i).Ulid;
				// The queued count is narrowed to ushort for the packet.
				reqEquipLevelUp.UlidList[index].mCount = (ushort)expCardToUse[i];
				index++;
			}
		}
		ChatRequester.EquipLevelUp(reqEquipLevelUp);
		ResetVariables();
	}
	
	/// <summary>
	/// Replaces any queued counts with the amounts AvailableExpCardNumber picks: family 1 first,
	/// from the item's present level and Exp, then family 2, from the level and Exp projected after
	/// family 1.
	/// </summary>
	public void OnQuickLevelUp() // 一键强化
	{
		int card1Number = AvailableExpCardNumber(EEquipExpFamily.ExpCard01, (uint)selectedItem.Level, selectedItem.Exp);
		uint currExp = selectedItem.Exp;
		uint itemLevel = (uint)selectedItem.Level;
		if (card1Number > FARMING_STRING.NUMBER_ZERO)
		{
			EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(EEquipExpFamily.ExpCard01);
			currExp = selectedItem.Exp + card.Exp * (uint)card1Number;
			itemLevel = ItemLevelExp.Instance.GetItemLevelByExp(currExp);
		}
		

		int card2Number = AvailableExpCardNumber(EEquipExpFamily.ExpCard02,itemLevel,currExp);
		// When neither family has a useful card, this shows the lack-of-material message and
		// leaves the queued counts untouched.
		if (card1Number + card2Number <= FARMING_STRING.NUMBER_ZERO)
		{
			BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_MAT));
			return;
		}
		expCardToUse[(int)EEquipExpFamily.ExpCard01] = (uint)card1Number;
		expCardToUse[(int)EEquipExpFamily.ExpCard02] = (uint)card2Number;
		// Each family was sized against the full coin balance on its own, so the combined cost is
		// checked again; on a shortfall the counts are cleared.
		if (GameContext<InventoryData>.instance.IsCoinShort((int)CalCuLevelUpTotalCost()))
		{
			ResetVariables();
			return;
		}

		// The packet is built the same way as in OnLevelUpClick.
		PlayerUlidAckPacket2 reqEquipLevelUp = new PlayerUlidAckPacket2();
		reqEquipLevelUp.Count = selectedItem.Ulid;
		reqEquipLevelUp.UlidList = new SPlayerUlidNode[EquipStore.FAMILY_COUNT];
		int index = 0;
		for (int i = FARMING_STRING.NUMBER_ZERO; i < EquipStore.FAMILY_COUNT; i += FARMING_STRING.NUMBER_ONE)
		{
			if (expCardToUse[i] > FARMING_STRING.NUMBER_ZERO)
			{
				reqEquipLevelUp.UlidList[index].mUlid = GameContext<EquipStore>.instance.GetFamilyFrontItem((EEquipExpFamily)i).Ulid;
				reqEquipLevelUp.UlidList[index].mCount = (ushort)expCardToUse[i];
				index++;
			}
		}
		ChatRequester.EquipLevelUp(reqEquipLevelUp);
		ResetVariables();
	}

	// 计算可使用的材料数量
	private int AvailableExpCardNumber(EEquipExpFamily expType, uint weaponLevel, uint exp)
	{
		// Returns the fewest cards of this family that reach the highest level allowed by the cap
		// and by what the player can afford; cards that would add Exp without a new level are left
		// out.
		EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(expType);
		if (card == null)
		{
			return FARMING_STRING.NUMBER_ZERO;
		}
		uint curLevel = weaponLevel; // 当前等级默认为传入参数，武器等级
		uint curExp = exp; // 当前经验默认为传入参数，武器经验
		uint levelLimitByPlayerLevel = (uint)(GameContext<InventoryData>.instance.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH);
		uint levelLimitByEquipSuJin = CSVData.EquipStarUpCsv.Instance.GetEquipStarUpData(selectedItem.StarLevel).EquipLevelLimit;
		// The cap is the lower of the player-level cap and the limit for the item's star level.
		uint levelLimit = (levelLimitByPlayerLevel < levelLimitByEquipSuJin) ? levelLimitByPlayerLevel : levelLimitByEquipSuJin;

		int ret = FARMING_STRING.NUMBER_ZERO; // 方法默认返回值
		int cardMoneyValue = (int)card.ItemMoneyValue;
		int gold = (int)GameContext<InventoryData>.instance.Coin;
		// Trace with card Exp 100, an item at level 3 with Exp 250, and levels 4 and 5 reached at
		// 300 and 500 Exp: i = 1 gives 350, level 4, ret 1; i = 2 gives 450, still level 4; i = 3
		// gives 550, level 5, ret 3. Further cards that stay at level 5 do not change ret.
		for (int i = FARMING_STRING.NUMBER_ZERO; i <= card.StackCount; ++i) 
		{
			
			if (card.StackCount <= FARMING_STRING.NUMBER_ZERO)
			{
				break;
			}
			// Stops at the first count whose coin cost exceeds the balance.
			if (i * cardMoneyValue > gold)
			{
				break;
			}
			uint futrueLv = ItemLevelExp.Instance.GetItemLevelByExp(curExp + card.Exp * (uint)i);
			// The loop stops once a count would raise the item past the cap.
			if (futrueLv > levelLimit)
			{
				break;
			}
			if (futrueLv > curLevel)
			{
				curLevel = futrueLv;
				ret = i;
			}
		}

		return ret;
	}


	/// <summary>
	/// Direction of a click or hold: add queues a card, sub removes one.
	/// </summary>
	enum EPressType
	{
		PressAdd,
		PressSub,
	}
}
