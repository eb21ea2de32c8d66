using GameBase;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The campaign map's screens, from the hall window opened on a character logged in through the
    /// server stand-in, as UIManager.SwitchHall opens it. The stand-in sends no outland states yet, so
    /// a test gives the character its states as the player info's map-state section carries them.
    /// </summary>
    public class ModeMapTests : ServerTest
    {
        /// <summary>The character's state of an outland (1001 the first main-map one, 10001 the first endless one): its stars and entries today.</summary>
        static void GiveMapState(byte stars, byte enteredToday, ushort outlandId = 1001)
        {
            PlayerFullInfoPacket sent = new PlayerFullInfoPacket();
            sent.MapStateInfo = new SPlayerInfoMapState();
            sent.MapStateInfo.mList = new[] { new SPlayerInfoOutStateNode { mOutlandId = outlandId, mStar = stars, mDayEnterCount = enteredToday } };
            sent.MapStateInfo.mCount = 1;
            PlayerFullInfoPacket received = new PlayerFullInfoPacket();
            received.Write(Network.PacketCodec.Encode(sent));
            GameContext.GetInstance().UpdateFullInfo(received);
        }

        /// <summary>Whether the notify box shows the tip (after the tips queued before it).</summary>
        static bool Tipped(StaticText.TextType text)
        {
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar();
            return Until(() => box.isActive && box.GetBhvr().MessageText.text == StaticText.LoadString(text));
        }

        [Fact]
        public void ThePortalOpensTheMapWhoseBeginStartsTheLevelThroughGameFlow()
        {
            OpenHall("mapper", "Mapper");
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/Arena");
            Assert.True(Tipped(StaticText.TextType.ST_ModeLocked));
            Input("click OutlandPortalBhvr/MainMap");
            Assert.True(Open<MainMapWindow>());
            Input("click MainMapBhvr/BeginGameBtn");
            Assert.True(Tipped(StaticText.TextType.ST_ChaperNotUnlock));

            GiveMapState(0, 0);
            Input("click MainMapBhvr/HideBtn", "click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap");
            MainMapWindow map = BehaviourLocator<MainMapWindow, MainMapBhvr>.GetTaskProgressBar();
            Assert.Equal(1001, map.currentOutland.OutlandId);
            Assert.Equal("5", map.GetBhvr().CostEnargy.text);
            Assert.Equal("10/10", map.GetBhvr().EnterLimit.text);
            Input("click MainMapBhvr/BeginGameBtn");
            Assert.True(Tipped(StaticText.TextType.ST_EnergyShort));

            GameContext.GetInstance().UpdateCoin((byte)ECoinFamily.E_CoinFamily_Energy, 30);
            Input("click MainMapBhvr/BeginGameBtn");
            Assert.True(Open<SelectPropsPanel>());
            Input("click SelectPropsBhvr/BeginBtn");
            GamePlay gamePlay = GameFlow.GetInstance().GetGamePlay();
            Assert.NotNull(gamePlay);
            Assert.Equal(1001, (int)gamePlay.OutlandInfo.OutlandID);
            Assert.Equal(CSVData.MapCSV.Instance.GetItem(gamePlay.GetMapId()).MapName, gamePlay.LevelMap);
            Assert.False(Open<MainMapWindow>());
        }

        [Fact]
        public void TheMapRefusesASweepShortOfStarsABoxShortOfStarsALockedMapUsedUpEntriesAndALockedMode()
        {
            OpenHall("sweeper", "Sweeper");
            GiveMapState(1, 0);
            GameContext.GetInstance().UpdateCoin((byte)ECoinFamily.E_CoinFamily_Energy, 30);
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap", "click MainMapBhvr/QuickFinishBtn");
            Assert.True(Tipped(StaticText.TextType.ST_MapStarShort));
            Input("click MainMapBhvr/OnBoxClick 0");
            Assert.True(Tipped(StaticText.TextType.ST_StarBoxCannotOpen));
            Input("click MainMapBhvr/MapTypeBtn");
            Assert.True(Tipped(StaticText.TextType.ST_ChaperNotUnlock));

            GiveMapState(7, 10);
            Input("click MainMapBhvr/HideBtn", "click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/MainMap", "click MainMapBhvr/QuickFinishBtn");
            Assert.True(Tipped(StaticText.TextType.ST_DayCurMapEnterNumEnd));
            Assert.False(Open<QuickFinishPanel>());

            Input("click MainMapBhvr/HideBtn", "click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/NoEnd");
            Assert.True(Tipped(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_NOEND_LOCK));
            GiveMapState(0, 0, 10001);
            Input("click OutlandPortalBhvr/NoEnd");
            Assert.True(Open<NoEnd>());
        }
    }
}
