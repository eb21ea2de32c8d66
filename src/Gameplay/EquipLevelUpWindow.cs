using CSVData;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for equipment level-up, paired with EquipLevelUpBhvr.
    /// </summary>
    public sealed class EquipLevelUpWindow : BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>
    {
        private EquipItem targetItem;
        private int selectedIndex = 0;
        /// <summary>
        /// One count per experience level, so the array length always equals EquipStore.FAMILY_COUNT.
        /// </summary>
        private uint[] expItemCounts = new uint[EquipStore.FAMILY_COUNT];
        public bool isPressing = false;
        public uint levelCount = 0;
        private bool isMaxLevel = false;
        private EEquipExpFamily expFamily;
        private EPressType pressType;
        private uint pressItemId;
        private float pressTime;
        private uint pressCount;
        /// <summary>
        /// Seconds a press must be held before repeating begins.
        /// </summary>
        private float pressDelay = 0.5f;
        private float pressTimer;
        /// <summary>
        /// Seconds between repeats once holding has started; with the values shown, a 1.0 s hold
        /// gives about five repeats after the 0.5 s delay.
        /// </summary>
        private float pressInterval = 0.1f;

        /// <summary>The experience family of each numbered card button (1 to 3).</summary>
        private static readonly EEquipExpFamily[] CardFamilies = { EEquipExpFamily.ExpCard01, EEquipExpFamily.ExpCard02, EEquipExpFamily.E_EquipExp_Big };

        /// <summary>Opens the window on the equipment to level up, no card picked.</summary>
        public void Show(EquipItem item)
        {
            targetItem = item;
            ResetPicks();
            OpenWindow();
            Refresh();
        }

        /// <summary>
        /// Answers level-up, close and the add and remove button of each card: a click changes the
        /// pick by one, a long press repeats it until the release.
        /// </summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            EquipLevelUpBhvr levelUp = GetBhvr();
            levelUp.RegisterMessage(EquipLevelUpBhvr.GroupKey.LevelUp, OnLevelUp);
            levelUp.RegisterMessage(EquipLevelUpBhvr.GroupKey.OnHide, () => { ResetPicks(); CloseWindow(); });
            EquipLevelUpBhvr.GroupKey[] addKeys = { EquipLevelUpBhvr.GroupKey.AddExpCardClick1, EquipLevelUpBhvr.GroupKey.AddExpCardClick2, EquipLevelUpBhvr.GroupKey.AddExpCardClick3 };
            EquipLevelUpBhvr.GroupKey[] subKeys = { EquipLevelUpBhvr.GroupKey.SubExpCardClick1, EquipLevelUpBhvr.GroupKey.SubExpCardClick2, EquipLevelUpBhvr.GroupKey.SubExpCardClick3 };
            for (int i = 0; i < CardFamilies.Length; i++)
            {
                EEquipExpFamily family = CardFamilies[i];
                EquipLevelUpBhvr.GroupKey addKey = addKeys[i];
                EquipLevelUpBhvr.GroupKey subKey = subKeys[i];
                levelUp.RegisterMessage(addKey, () => OnCardButton(addKey, family, EPressType.PressAdd));
                levelUp.RegisterMessage(subKey, () => OnCardButton(subKey, family, EPressType.PressSub));
            }
        }

        /// <summary>Tells a click, the start of a long press and its release apart by the button's trigger.</summary>
        private void OnCardButton(EquipLevelUpBhvr.GroupKey key, EEquipExpFamily family, EPressType type)
        {
            UIMessageTriger.EventTrigger trigger = UIMessageTriger.EventTrigger._onClick;
            foreach (UIMessageTriger button in GetBhvr().GetComponentsInChildren<UIMessageTriger>(true))
            {
                if (button.groupKey == (int)key)
                {
                    trigger = button.trigger;
                }
            }
            if (trigger == UIMessageTriger.EventTrigger._onClick)
            {
                StepCard(family, type, true);
            }
            else if (trigger == UIMessageTriger.EventTrigger._onLongPress)
            {
                isPressing = true;
                expFamily = family;
                pressType = type;
                pressTime = 0f;
                pressTimer = 0f;
                pressCount = 0;
            }
            else if (expFamily == family && pressType == type)
            {
                isPressing = false;
            }
        }

        /// <summary>
        /// While a button is held, after pressDelay changes its pick every pressInterval, quietly,
        /// until the pick can change no more.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            if (!isPressing)
            {
                return;
            }
            pressTime += Time.deltaTime;
            if (pressTime < pressDelay)
            {
                return;
            }
            pressTimer += Time.deltaTime;
            if (pressTimer >= pressInterval)
            {
                pressTimer = 0f;
                pressCount++;
                isPressing = StepCard(expFamily, pressType, false);
            }
        }

        /// <summary>
        /// Adds or removes one card of a family, by the level-up control's rules: no change to a
        /// locked item, no card past the player's level cap or the item's maximum experience, none
        /// the player does not own. Tells why when loud; false when nothing changed.
        /// </summary>
        private bool StepCard(EEquipExpFamily family, EPressType type, bool loud)
        {
            if (targetItem == null)
            {
                return false;
            }
            selectedIndex = (int)family;
            if (targetItem.IsMaskedForSale)
            {
                Notify(loud, StaticText.TextType.EQUIP_ENHANCE_LOKING);
                return false;
            }
            if (type == EPressType.PressSub)
            {
                if (expItemCounts[(int)family] == 0)
                {
                    return false;
                }
                expItemCounts[(int)family]--;
                Refresh();
                return true;
            }
            if (ItemLevelExp.Instance.GetItemLevelByExp(targetItem.Exp + PickedExp()) >= GameContext<InventoryData>.instance.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH)
            {
                Notify(loud, StaticText.TextType.EQUIP_ENHANCE_LACK_LEVEL);
                return false;
            }
            isMaxLevel = PickedExp() >= targetItem.MaxExp;
            if (isMaxLevel)
            {
                Notify(loud, StaticText.TextType.EQUIP_ENHANCE_MANLEVEL);
                return false;
            }
            EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(family);
            if (card == null || card.StackCount == 0)
            {
                Notify(loud, StaticText.TextType.EQUIP_ENHANCE_LACK_MAT);
                return false;
            }
            if (expItemCounts[(int)family] >= card.StackCount)
            {
                return false;
            }
            pressItemId = card.Ulid;
            expItemCounts[(int)family]++;
            Refresh();
            return true;
        }

        private static void Notify(bool loud, StaticText.TextType text)
        {
            if (loud)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(text));
            }
        }

        /// <summary>Experience of the picked cards: each family's front card's experience times its pick.</summary>
        private uint PickedExp()
        {
            uint exp = 0;
            foreach (EEquipExpFamily family in CardFamilies)
            {
                EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(family);
                exp += card == null ? 0 : card.Exp * expItemCounts[(int)family];
            }
            return exp;
        }

        /// <summary>Coins the picks cost: each card's coin value, the default for a family not owned.</summary>
        private uint PickedCost()
        {
            uint cost = 0;
            foreach (EEquipExpFamily family in CardFamilies)
            {
                EquipItem card = GameContext<EquipStore>.instance.GetFamilyFrontItem(family);
                cost += (card == null ? ItemLevelExp.Instance.DefaultCardCoinValue : card.ItemMoneyValue) * expItemCounts[(int)family];
            }
            return cost;
        }

        /// <summary>
        /// Sends the picks (no card picked and coins short are refused here); the request is built
        /// as the level-up control builds it, and the picks are cleared at once.
        /// </summary>
        private void OnLevelUp()
        {
            if (targetItem == null)
            {
                return;
            }
            if (targetItem.IsMaskedForSale)
            {
                Notify(true, StaticText.TextType.EQUIP_ENHANCE_LOKING);
                return;
            }
            uint picked = 0;
            foreach (uint count in expItemCounts)
            {
                picked += count;
            }
            if (picked == 0)
            {
                Notify(true, StaticText.TextType.EQUIP_ENHANCE_DIDNOT_SELECT);
                return;
            }
            if (GameContext<InventoryData>.instance.IsCoinShort((int)PickedCost()))
            {
                return;
            }
            PlayerUlidAckPacket2 request = new PlayerUlidAckPacket2();
            request.Count = targetItem.Ulid;
            request.UlidList = new SPlayerUlidNode[EquipStore.FAMILY_COUNT];
            int index = 0;
            for (int i = 0; i < EquipStore.FAMILY_COUNT; i++)
            {
                if (expItemCounts[i] > 0)
                {
                    request.UlidList[index].mUlid = GameContext<EquipStore>.instance.GetFamilyFrontItem((EEquipExpFamily)i).Ulid;
                    request.UlidList[index].mCount = (ushort)expItemCounts[i];
                    index++;
                }
            }
            BehaviourLocator<WeaponLevelUpWindow, UISystem.WeaponLevelUpBhvr>.GetInstance().Prepare(targetItem);
            ChatRequester.EquipLevelUp(request);
            ResetPicks();
            Refresh();
        }

        private void ResetPicks()
        {
            expItemCounts = new uint[EquipStore.FAMILY_COUNT];
            isPressing = false;
            isMaxLevel = false;
            levelCount = 0;
        }

        /// <summary>
        /// Shows the item (its ULid may have changed, so it is found again by table id), its level
        /// now and with the picks, the cost, the added experience and each card's pick and count.
        /// </summary>
        public void Refresh()
        {
            EquipLevelUpBhvr levelUp = GetBhvr();
            EquipStore store = GameContext<EquipStore>.instance;
            if (levelUp == null || store == null || targetItem == null || !isActive)
            {
                return;
            }
            targetItem = store.GetItem(targetItem.Ulid) ?? store.FindItemByTypeId(targetItem.ItemTypeId) ?? targetItem;
            uint futureExp = targetItem.Exp + PickedExp();
            uint futureLevel = ItemLevelExp.Instance.GetItemLevelByExp(futureExp);
            levelCount = futureLevel - targetItem.GetLv();
            UISystem.UITools.FillSprite(levelUp.WeaponIcon, targetItem.ItemBase.Icon);
            UISystem.UITools.FillLabel(levelUp.OldLevel, targetItem.GetLv());
            UISystem.UITools.FillLabel(levelUp.Level, futureLevel);
            UISystem.UITools.FillLabel(levelUp.Coin, PickedCost());
            UISystem.UITools.FillLabel(levelUp.AddExpCount, PickedExp());
            UISystem.UITools.FillLabel(levelUp.LvlUpCurLvlupNeedExp, targetItem.GetPercentExpLabel(futureExp, futureLevel));
            levelUp.LvlUpExpProgressBar.value = targetItem.GetExpProportion(futureExp, futureLevel);
            UILabel[] numbers = { levelUp.CardLeftNumber1, levelUp.CardLeftNumber2, levelUp.CardLeftNumber3 };
            GameObject[] subButtons = { levelUp.SubExpCardBtn1, levelUp.SubExpCardBtn2, levelUp.SubExpCardBtn3 };
            for (int i = 0; i < CardFamilies.Length; i++)
            {
                EquipItem card = store.GetFamilyFrontItem(CardFamilies[i]);
                uint owned = card == null ? 0 : card.StackCount;
                uint pick = expItemCounts[(int)CardFamilies[i]];
                UISystem.UITools.FillLabel(numbers[i], pick > 0 ? string.Format("{0} / {1}", pick, owned) : owned.ToString());
                UISystem.UITools.SetActive(subButtons[i], pick > 0);
            }
        }

        /// <summary>
        /// Whether a held button adds or removes items.
        /// </summary>
        private enum EPressType
        {
            PressAdd,
            PressSub
        }
    }
}
