using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The endless, arena and hunting screens from the hall, as UIManager.SwitchHall opens it on a
    /// character logged in through the server stand-in (the screens opened as the mode portal and
    /// HuntResultWindow open them).
    /// </summary>
    public class ModeNoEndArenaTests : ServerTest
    {
        [Fact]
        public void TheEndlessScreenBeginsItsRoomThroughGameFlowOnTheEnergyANewCharacterStartsWith()
        {
            OpenHall("nea", "Nea");
            BehaviourLocator<NoEnd, NoEndBhvr>.GetTaskProgressBar().nxq();
            Assert.True(Until(() => Open<NoEnd>()));
            Assert.Equal(ConstData.MAX_COUNT_OF_ENERGY, GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Energy));
            Input("click NoEndBhvr/OnBeginBtn");
            Assert.Equal(10001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);
            Assert.False(Open<NoEnd>());
        }

        [Fact]
        public void TheArenaOffersTheOtherCharacterAndItsChallengesRunOutUntilReset()
        {
            OpenHall("bob", "Bob");
            Restart();
            OpenHall("ann", "Ann");
            ArenaPanel arena = BehaviourLocator<ArenaPanel, ArenaBhvr>.GetTaskProgressBar();
            arena.nxq();
            CharacterArenaData data = GameContext<CharacterArenaData>.instance;
            Assert.True(Until(() => data.GetArenaEnemis().Count == 1));
            Assert.Equal("2", arena.GetBhvr().MyRank.text);
            Assert.Equal(1u, data.GetArenaEnemis()[0].RankNumber);

            for (int chance = 5; chance > 0; chance--)
            {
                Input("click ArenaBhvr/OnChallengeClick 0");
                Assert.True(Until(() => data.RestChallengeChance == chance - 1 && GameFlow.GetInstance().GetGamePlay() != null));
                Assert.Equal(6001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);
            }
            Input("click ArenaBhvr/OnChallengeClick 0");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AttackMaxTimes), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().GetBhvr().MessageText.text);

            Input("click ArenaBhvr/OnResetChallengeTime");
            MessageBox box = BehaviourLocator<MessageBox, MessageBoxBhvr>.GetTaskProgressBar();
            box.GetBhvr().MessageRespondOneParam(new object[] { box.GetBhvr().gameObject, (int)MessageBoxBhvr.GroupKey.OnBtnClick, 0, (int)MessageBox.ButtonType.OK });
            Assert.True(Until(() => data.RestChallengeChance == 5 && data.ResetChallengeChance == 1));
        }

        [Fact]
        public void AHuntingOutlandsEntriesResetThreeTimesADay()
        {
            OpenHall("hun", "Hun");
            BehaviourLocator<HuntingWindow, HuntingBhvr>.GetTaskProgressBar().kag();
            Assert.True(Until(() => Open<HuntingWindow>()));
            Input("click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_OutlandRepa_DayMax)));
        }
    }
}
