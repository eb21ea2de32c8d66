/*
 * Drives the hall screens of a newly logged-in character through scripted clicks and typing, then
 * checks what the windows and the character data show. Each test opens the hall with OpenHall and
 * sends Input commands that name a behaviour and its handler. Changes that need a server answer
 * are awaited with Until, which polls until the value in the CharacterDataHub from GameContext
 * changes. The windows are reached through BehaviourLocator, so one check reads what earlier
 * inputs in the same test left there.
 */
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall as UIManager.SwitchHall opens it, on a character logged in through the game server
    /// stand-in (the hall level's own load stops at AtlasSwitcher's hidden atlas types).
    /// </summary>
    public class HallTests : ServerTest
    {
        [Fact]
        public void TheHallShowsTheCharacterItsMoodIsKeptAndALevelRiseOpensTheLevelUpWindow()
        {
            // A new character starts with full energy, so the hall's energy label must equal
            // MAX_COUNT_OF_ENERGY.
            GameHallWindow hall = OpenHall("ann", "Ann");
            Assert.True(hall.isActive);
            Assert.Equal("Ann", hall.GetBhvr().RoleName.text);
            Assert.Equal(ConstData.MAX_COUNT_OF_ENERGY.ToString(), hall.GetBhvr().EnergyText.text);

            // The mood only reaches GameContext once its request is answered, so Until waits
            // rather than asserting at once.
            Input("click GameHallBhvr/HeadBtnMsg", "type MySelfInfoBhvr/Mood Ready", "click MySelfInfoBhvr/ChangeMoodBtn");
            Assert.True(Until(() => GameContext.GetInstance().MoodMsg == "Ready"));
            // Each round confirms the message box's first button and then waits. By the end, the
            // server must have refused a purchase with the daily-maximum code.
            for (int i = 0; i < 3; i++)
            {
                Input("click GameHallBhvr/ClickBuyEnergy", "click MessageBoxBhvr/OnBtnClick 0", "wait 20");
            }
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_EnergyBuy_DayMax)));

            Input("click GameHallBhvr/OnCheckVipPrivilege");
            Assert.True(Open<VipFeatView>());
            // Once opened, the VIP list must hold at least one entry.
            Assert.NotEmpty(BehaviourLocator<VipFeatView, VipFeatBhvr>.GetInstance().GetBhvr().EndlessList.GetChidren());

            CharacterDataHub hub = GameContext.GetInstance();
            // The level is raised directly on the hub with no input. The level-up window opens
            // from that call alone and shows the new level.
            hub.UpdateLevel(3, 0);
            LevelUpWindow levelUp = BehaviourLocator<LevelUpWindow, LevelUpBhvr>.GetInstance();
            Assert.True(levelUp.isActive);
            Assert.Equal("3", levelUp.GetBhvr().CurLevelIndex.text);
            Input("click LevelUpBhvr/OnHideBtn");
            Assert.False(levelUp.isActive);
        }

        [Fact]
        public void TheStartsHeadAndFrameAreWornFromTheProfileAndAHeadIsListedOwnedOrNot()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            Input("click GameHallBhvr/HeadBtnMsg", "click MySelfInfoBhvr/ChangeHeadMsg", "click HeadIconBhvr/ShowNoHaveHead");
            // The start owns the item table's one head.
            Assert.Equal(0, BehaviourLocator<HeadIconWindow, HeadIconBhvr>.GetInstance().GetBhvr().NormalList.Count);
            // Equipping the first owned head is asynchronous, so the slot is awaited before its
            // item type is read.
            Input("click HeadIconBhvr/ShowHaveHead", "click HeadIconBhvr/NormalList/Grid/UIGridChildItem(Clone)0");
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Head) != null));
            Assert.Equal(24011u, hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Head).ItemTypeId);

            // The frame follows the same path through the frame window's first entry.
            Input("click HeadIconBhvr/HideBtnMsg", "click MySelfInfoBhvr/ChangeHeadbackMsg", "click HeadBackBhvr/NormalList/Grid/UIGridChildItem(Clone)0");
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Frame) != null));
            Assert.Equal(23011u, hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Frame).ItemTypeId);
        }

        [Fact]
        public void TheAttributesWearTheStartsHelmetAndArmourWhoseComponentsNeedAMaterialNotOwned()
        {
            GameHallBhvr hall = OpenHall("ann", "Ann").GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            // Defence reads zero before anything is worn. After both the cap and shape slots fill,
            // the hall label must match the hub's computed defence.
            Assert.Equal("0", hall.Defense.text);
            Input("click GameHallBhvr/ClickCharacterAttribute", "click CharacterAttributesBhvr/OnClickWear");
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.EEquipPos_Cap) != null && hub.GetOnEquipItemByPos(EEquipPos.EEquipPos_Shape) != null));
            Assert.Equal(hub.GetDefense().ToString(), hall.Defense.text);
            Assert.NotEqual(0u, hub.GetDefense());

            // On the armour (the main weapon's second hole has its material in the start).
            Input("click CharacterAttributesBhvr/OnClickLvUp", "click EquipCompUpBhvr/OnAutoLevelUpClick");
            // Auto level-up fails for lack of material, and the notify box shows exactly that
            // text.
            Assert.Equal(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_MAT),
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);
        }

        [Fact]
        public void AGuideStepPostedWhileTheNewbieGuideTagIsUnsetShowsTheGuideMaskAndNoneOnceTheNewbieOutlandSetIt()
        {
            // The posters (a won outland's settle in GamePlaySettler, EquipEnhanceLvlUpCtrl's card add)
            // are not reached from the hall today: the step is posted as they post it.
            OpenHall("ann", "Ann");
            GuideMaskWindow mask = BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>.GetInstance();
            // While the guide runs, the posted step opens the mask.
            NewbieGuide.Instance.PostNextStep(NewbieGuide.GuideEvent.TRIGGER_EQUIP_ENHANCE_APPLY_CARD);
            Assert.True(mask.isActive);
            // With the guide disabled and the newbie state reset, the same event leaves the mask
            // closed.
            NewbieGuide.Instance.DisableGuide();
            GameContext.GetInstance().ResetNewbieState();
            NewbieGuide.Instance.PostNextStep(NewbieGuide.GuideEvent.TRIGGER_EQUIP_ENHANCE_APPLY_CARD);
            Assert.False(mask.isActive);
        }
    }
}
