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
            GameHallWindow hall = OpenHall("ann", "Ann");
            Assert.True(hall.isActive);
            Assert.Equal("Ann", hall.GetBhvr().RoleName.text);
            Assert.Equal(ConstData.MAX_COUNT_OF_ENERGY.ToString(), hall.GetBhvr().EnergyText.text);

            Input("click GameHallBhvr/HeadBtnMsg", "type MySelfInfoBhvr/Mood Ready", "click MySelfInfoBhvr/ChangeMoodBtn");
            Assert.True(Until(() => GameContext.GetInstance().MoodMsg == "Ready"));
            for (int i = 0; i < 3; i++)
            {
                Input("click GameHallBhvr/ClickBuyEnergy", "click MessageBoxBhvr/OnBtnClick 0", "wait 20");
            }
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_EnergyBuy_DayMax)));

            Input("click GameHallBhvr/OnCheckVipPrivilege");
            Assert.True(Open<VipFeatView>());
            Assert.NotEmpty(BehaviourLocator<VipFeatView, VipFeatBhvr>.GetTaskProgressBar().GetBhvr().EndlessList.GetChidren());

            CharacterDataHub hub = GameContext.GetInstance();
            hub.UpdateLevel(3, 0);
            LevelUpWindow levelUp = BehaviourLocator<LevelUpWindow, LevelUpBhvr>.GetTaskProgressBar();
            Assert.True(levelUp.isActive);
            Assert.Equal("3", levelUp.GetBhvr().CurLevelIndex.text);
            Input("click LevelUpBhvr/OnHideBtn");
            Assert.False(levelUp.isActive);
        }

        [Fact]
        public void AGuideStepPostedWhileTheNewbieGuideTagIsUnsetShowsTheGuideMaskAndNoneOnceTheNewbieOutlandSetIt()
        {
            // The posters (a won outland's settle in GamePlaySettler, EquipEnhanceLvlUpCtrl's card add)
            // are not reached from the hall today: the step is posted as they post it.
            OpenHall("ann", "Ann");
            GuideMaskWindow mask = BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>.GetTaskProgressBar();
            NewbieGuide.Instance.PostNextStep(NewbieGuide.GuideEvent.TRIGGER_EQUIP_ENHANCE_APPLY_CARD);
            Assert.True(mask.isActive);
            NewbieGuide.Instance.DisableGuide();
            GameContext.GetInstance().ResetNewbieState();
            NewbieGuide.Instance.PostNextStep(NewbieGuide.GuideEvent.TRIGGER_EQUIP_ENHANCE_APPLY_CARD);
            Assert.False(mask.isActive);
        }
    }
}
