using GameBase;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The campaign map's screens, from the hall window opened on a character logged in through the
    /// server stand-in, as UIManager.SwitchHall opens it; the outland states come from the server.
    /// </summary>
    public class ModeMapTests : ServerTest
    {
        /// <summary>Whether the notify box shows the tip (after the tips queued before it).</summary>
        static bool Tipped(StaticText.TextType text)
        {
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            return Until(() => box.isActive && box.GetBhvr().MessageText.text == StaticText.LoadString(text));
        }

        [Fact]
        public void ThePortalOpensTheMapOnTheOutlandANewCharacterHasOpenWhosePropSelectListsTheOwnedPropAndBeginStartsTheLevelTakingItsEnergyAndEntry()
        {
            OpenHall("mapper", "Mapper");
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap");
            Assert.True(Open<MainMapWindow>());
            MainMapWindow map = BehaviourLocator<MainMapWindow, MainMapBhvr>.GetInstance();
            Assert.Equal(1001, map.currentOutland.OutlandId);
            Assert.Equal("5", map.GetBhvr().CostEnargy.text);
            Assert.Equal("10/10", map.GetBhvr().EnterLimit.text);

            Input("click MainMapBhvr/BeginGameBtn");
            Assert.True(Open<SelectPropsPanel>());
            Input("click SelectPropsBhvr/OnPropClick 0");
            Assert.Equal(CSVData.ItemBaseCsv.Instance.GetItemData(31011).Name(), BehaviourLocator<SelectPropsPanel, SelectPropsBhvr>.GetInstance().GetBhvr().SlotNames[0].text);
            Assert.True(Until(() => GameContext.GetInstance().GetEquips().GetItemByPos(EEquipPos.ItemInfo1Id) != null));
            Input("click SelectPropsBhvr/BeginBtn");
            GamePlay gamePlay = GameFlow.GetInstance().GetGamePlay();
            Assert.NotNull(gamePlay);
            Assert.Equal(1001, gamePlay.OutlandInfo.OutlandID);
            Assert.Equal(CSVData.MapCSV.Instance.GetItem(gamePlay.GetMapId()).MapName, gamePlay.LevelMap);
            Assert.False(Open<MainMapWindow>());

            // The server's answer to the start, while the level runs (before its settler's timer fails it and the
            // info comes again): the hall (as SwitchHall opens it) and the map show the energy and entry it took.
            Assert.True(Until(() => GameContext.GetInstance().OutlandCompleteTimes(1001) == 1 || Open<TaskOverFailView>()));
            Assert.False(Open<TaskOverFailView>());
            UIManager.SwitchHall();
            Assert.Equal((ConstData.MAX_COUNT_OF_ENERGY - 5).ToString(), BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().GetBhvr().EnergyText.text);
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap");
            Assert.Equal("9/10", map.GetBhvr().EnterLimit.text);
        }

        [Fact]
        public void TheMapAndTheServerRefuseASweepAndABoxShortOfStarsAResetBeforeTheEntriesAreUsedAndLockedModes()
        {
            OpenHall("sweeper", "Sweeper");
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap", "click MainMapBhvr/QuickFinishBtn");
            Assert.True(Tipped(StaticText.TextType.ST_MapStarShort));
            Input("click MainMapBhvr/OnBoxClick 0");
            Assert.True(Tipped(StaticText.TextType.ST_StarBoxCannotOpen));
            Input("click MainMapBhvr/MapTypeBtn");
            Assert.True(Tipped(StaticText.TextType.ST_ChaperNotUnlock));

            ChatRequester.RequestSweepOutland(1001, 1);
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_OutlandOpen_Locked)));
            ChatRequester.RequestOpenStarBox(1);
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_BoxOpen_NotExist)));
            ChatRequester.RequestResetOutland(1001);
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Outland_SysLimit)));

            Input("click MainMapBhvr/HideBtn", "click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/NoEnd");
            Assert.True(Tipped(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_NOEND_LOCK));
        }
    }
}
