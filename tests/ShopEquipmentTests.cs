using System.Linq;
using System.Reflection;
using GameServer;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The equipment windows opened from the hall as UIManager.SwitchHall opens it, on a new
    /// character of the server stand-in: its template's start (char_template StartItems) wears a
    /// rifle (12011), holds a sniper (13011), three EXP cards (31011, also the rifle's second
    /// component material) and 1000 coins.
    /// </summary>
    public class ShopEquipmentTests : ServerTest
    {
        const uint RifleUlid = 12011 * 10 + 3;
        const uint SniperUlid = 13011 * 10 + 3;
        const uint CardUlid = 31011 * 10 + 3;

        [Fact]
        public void TheChangeWindowWearsTheChosenWeaponAndTheSlotsOldOneGoesBackToTheBag()
        {
            OpenHall("ann", "Ann");
            EquipStore store = GameContext.GetInstance().GetEquips();
            Input("click GameHallBhvr/ChangeEquipBtnMsg", "click EquipChangeBhvr/OnClickDeputyEquipRelace", "click ChooseEquipBhvr/OnItemClick 1");
            Assert.True(Until(() => store.GetItemByPos(EEquipPos.EEP_DEPUTY_WEAPON) != null));
            Assert.Equal(SniperUlid, store.GetItemByPos(EEquipPos.EEP_DEPUTY_WEAPON).Ulid);

            Input("click EquipChangeBhvr/OnClickDeputyEquipRelace", "click ChooseEquipBhvr/OnItemClick 0");
            Assert.True(Until(() => store.GetItem(SniperUlid).EquipPos == 0));
            Assert.Equal(RifleUlid, store.GetItemByPos(EEquipPos.EEP_DEPUTY_WEAPON).Ulid);
            Assert.Null(store.GetItemByPos(EEquipPos.EEP_WEAPON));

            Input("click EquipChangeBhvr/OnClickShow");
            Assert.True(Open<ImageShowWindow>());
            Input("click ImageShowBhvr/JumpShop");
            Assert.True(Open<ShopPanel>());
        }

        /// <summary>
        /// The start wears the first of its two images (25011, 25021); the mercenary info's change-image
        /// button lists them, and choosing the second wears it and puts the first back in the bag.
        /// </summary>
        [Fact]
        public void TheImageChangeWindowWearsTheChosenImageAndTheOldOneGoesBackToTheBag()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            Assert.True(Until(() => hub.CurrentImageTid == 25011));
            Input("click GameHallBhvr/OnClickMercenary", "click MercenaryBhvr/OnMercenaryPosClick 0", "click MercenaryInfoBhvr/ChangeImageShow");
            Assert.True(Open<ImageChangeWindow>());
            Input("click ImageChangeBhvr/ChangeImage 1");
            Assert.True(Until(() => hub.CurrentImageTid == 25021));
            Assert.Equal(0u, hub.GetEquips().GetItem(25011 * 10 + 3).EquipPos);
        }

        /// <summary>
        /// The hall's bag button lists the equipment by kind and the materials; the enhance hub
        /// compares the worn weapon with the chosen one, and its info opens the item tips, showing
        /// the weapon's power, whose show opens the new-item popup on the item and whose jump opens
        /// the shop.
        /// </summary>
        [Fact]
        public void TheBagListsTheItemsByKindAndTheEnhanceHubComparesAndItsTipsShowTheItemAndJumpToTheShop()
        {
            OpenHall("ann", "Ann");
            BagPanel bag = BehaviourLocator<BagPanel, BagBhvr>.GetInstance();
            Input("click GameHallBhvr/BagBtnMsg");
            Assert.True(Until(() => bag.isActive && bag.ItemCount == 6));
            Input("click BagBhvr/OnClickEquipType 2");
            Assert.Equal(4, bag.ItemCount);
            Input("click BagBhvr/OnItemTypeBtn 3");
            Assert.Equal(2, bag.ItemCount);

            Input("click BagBhvr/Hide", "click GameHallBhvr/EquipLevelUp", "click EquipEnhanceBhvr/OnCompareWeapon");
            Assert.True(Open<EquipCompareWindow>());
            Input("click EquipCompareBhvr/HideBtn", "click EquipEnhanceBhvr/OnClickInfo");
            EquipItem rifle = GameContext.GetInstance().GetEquips().GetItem(RifleUlid);
            Assert.Equal(rifle.GetCombatPower().ToString(), BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().GetBhvr().EquipCtrl.PowerLabel.text);
            Input("click ItemInfoTipsBhvr/OnShowWindow");
            Assert.Equal(rifle.ItemBase.Name(), BehaviourLocator<NewWeapon, NewWeaponBhvr>.GetInstance().GetBhvr().newItemDetail[0].Name.text);
            Input("click NewWeaponBhvr/Hide", "click EquipEnhanceBhvr/OnClickInfo", "click ItemInfoTipsBhvr/OnJumpShop");
            Assert.True(Open<ShopPanel>());
        }

        [Fact]
        public void TheMainWeaponsLevelUpSpendsACardAndItsCoinsUpToThePlayersLevelAndAComponentSpendsItsMaterial()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            EquipStore store = hub.GetEquips();
            Assert.True(Until(() => hub.GetLevel() == 1));
            Input("click GameHallBhvr/EquipLevelUp", "click EquipEnhanceBhvr/OnLevelUpButton", "click EquipLevelUpBhvr/LevelUp");
            Assert.True(Open<NotifyMessageBox>());
            Input("click EquipLevelUpBhvr/AddExpCardClick2");
            Assert.Equal("150", BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>.GetInstance().GetBhvr().AddExpCount.text);
            Input("click EquipLevelUpBhvr/LevelUp");
            Assert.True(Until(() => store.GetItem(RifleUlid).GetLv() == 1 && Open<WeaponLevelUpWindow>()));
            WeaponLevelUpBhvr popup = BehaviourLocator<WeaponLevelUpWindow, WeaponLevelUpBhvr>.GetInstance().GetBhvr();
            Assert.Equal("0 1", popup.SourceItem.Level.text + " " + popup.TargetItem.Level.text);
            Input("click WeaponLevelUpBhvr/OnHide");
            Assert.False(Open<WeaponLevelUpWindow>());
            Assert.Equal(1000u - 120u, hub.GetCoin(ECoinFamily.E_CoinFamily_Coin));
            Assert.Equal(2u, store.GetItem(CardUlid).Count);

            Input("click EquipEnhanceBhvr/OnStarUpClick");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Equip_ErrGrade)));

            Input("click EquipEnhanceBhvr/OnCompUpClick", "click EquipCompUpBhvr/OnClickCompLevelUpClick 1");
            Assert.True(Until(() => store.GetItem(RifleUlid).GetHoleLevel(2) == 1));
            Assert.Equal(1u, store.GetItem(CardUlid).Count);
        }

        /// <summary>
        /// A character at level 3, as the levels it won would leave it, feeds two cards to the
        /// rifle: their 300 experience reach level 2 of ItemLevelExp (NeedExp 200).
        /// </summary>
        [Fact]
        public void TwoCardsRaiseTheMainWeaponToTheLevelItsExperienceReaches()
        {
            OpenHall("ann", "Ann");
            World world = (World)typeof(Server).GetField("mWorld", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
            world.Characters.Values.Single(c => c.Name == "Ann").Level = 3;
            Restart();
            OpenHall("ann", "Ann");
            EquipStore store = GameContext.GetInstance().GetEquips();
            Input("click GameHallBhvr/EquipLevelUp", "click EquipEnhanceBhvr/OnLevelUpButton",
                "click EquipLevelUpBhvr/AddExpCardClick2", "click EquipLevelUpBhvr/AddExpCardClick2", "click EquipLevelUpBhvr/LevelUp");
            Assert.True(Until(() => store.GetItem(RifleUlid).Exp == 300));
            Assert.Equal(2u, store.GetItem(RifleUlid).GetLv());
        }
    }
}
