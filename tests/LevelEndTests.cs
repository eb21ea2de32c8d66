using System.Linq;
using System.Reflection;
using GameBase;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A level's end, from the hall opened on a character logged in through the server stand-in: the
    /// level begun as its mode screen begins it (GameFlow.GoToNextBattle) and loaded as LevelTests
    /// loads it, up to the player's join, which stops at the worn weapon (ItemWeapon's hidden index
    /// 82688), so no target can be reached by play. Each test goes on from the nearest point after it:
    /// the end the targets' actions call (GamePlay.OutlandSucceed / OutlandFailed), then the
    /// settler's reports, the server's answer, the TaskOver view and the way back to the hall.
    /// </summary>
    public class LevelEndTests : ServerTest
    {
        static CharacterDataHub Hub
        {
            get { return GameContext.GetInstance(); }
        }

        [Fact]
        public void ACampaignLevelWonGivesItsRewardsShowsThemAndGoesBackToTheHall()
        {
            GamePlay play = Begin("win", 1001);
            // A new character's full energy, before the start took the level's.
            uint energy = ConstData.MAX_COUNT_OF_ENERGY;
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);

            // The start point: the target's success as PVESettleAction calls it.
            play.OutlandSucceed();
            Assert.True(Until(() => Open<TaskOverMainMapView>()));
            UISystem.TaskOverMainMapBhvr view = BehaviourLocator<TaskOverMainMapView, UISystem.TaskOverMainMapBhvr>.GetInstance().GetBhvr();
            CSVData.OutlandData outland = CSVData.Outland.Instance.GetOutlandDataById(1001);
            Assert.Equal(outland.GetExp.ToString(), view.Exp.text);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + outland.GetCoin));
            Assert.Equal(energy - outland.CostEnergy, Hub.GetCoin(ECoinFamily.E_CoinFamily_Energy));
            Assert.Equal(1, Hub.OutlandCompleteTimes(1001));

            Input("click TaskOverMainMapBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
            Assert.Null(GameFlow.GetInstance().GetGamePlay());
        }

        [Fact]
        public void ALevelWonAfterMinutesOfPlayStillGivesItsRewards()
        {
            GamePlay play = Begin("slow", 1001);
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);
            // Seven minutes of play with no end (real time; the engine caps a frame's game time).
            UnityEngine.StandIn.EngineLoop.Step(420f);

            // The start point: the target's success as PVESettleAction calls it.
            play.OutlandSucceed();
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + CSVData.Outland.Instance.GetOutlandDataById(1001).GetCoin));
            Assert.True(Open<TaskOverMainMapView>());
        }

        [Fact]
        public void ALostLevelSpendsItsEnergyAndEntryGivesNothingAndGoesBackToTheHall()
        {
            GamePlay play = Begin("lose", 1001);
            uint energy = ConstData.MAX_COUNT_OF_ENERGY;
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);

            // The start point: the target's failure as OutlandFailedAction calls it.
            play.OutlandFailed();
            Assert.True(Until(() => Open<TaskOverFailView>() && Hub.OutlandCompleteTimes(1001) == 1));
            Assert.Equal(energy - CSVData.Outland.Instance.GetOutlandDataById(1001).CostEnergy, Hub.GetCoin(ECoinFamily.E_CoinFamily_Energy));
            Assert.Equal(coins, Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin));
            Assert.Equal(0, Hub.GetOutlandType3NodeStars(1001));

            Input("click TaskOverFailBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        [Fact]
        public void AnEndlessRunShowsTheRankRiseThenReportsItsScoreKeepsTheBestAndListsItsRewardsBeforeTheHall()
        {
            GamePlay play = Begin("endless", 10001);
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);
            // The run's score as the kill statistics add it.
            GameStatistic.Instance.AddStatGain(StatGainType.EScore, 120);

            // The start point: the refused revive's failure (OutlandFailed), an endless run's only end.
            play.OutlandFailed();
            Assert.True(Until(() => Open<ChallengeRankPanel>()));
            Input("click ChallengeRankBhvr/Next");
            Assert.True(Open<TaskOverNoEndView>());
            UISystem.TaskOverNoEndBhvr view = BehaviourLocator<TaskOverNoEndView, UISystem.TaskOverNoEndBhvr>.GetInstance().GetBhvr();
            Assert.Equal("120", view.Score.text);
            Assert.Equal("120", view.HighestScore.text);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + CSVData.Outland.Instance.GetOutlandDataById(10001).GetCoin));

            Input("click TaskOverNoEndBhvr/OnConfirm");
            Assert.True(Open<NoEndTotalReward>());
            Input("click NoEndTotalRewardBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        /// <summary>
        /// An endless run left without continuing once its gameplay is gone still reports its
        /// record, which settles the run on the server.
        /// </summary>
        [Fact]
        public void AnEndlessRunLeftAfterItsGameplayIsGoneStillReportsItsRecord()
        {
            GamePlay play = Begin("noend", 10001);
            GameServer.Character character = ((GameServer.World)typeof(GameServer.Server).GetField("mWorld", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server)).Characters.Values.Single(c => c.Name == "noend");
            Assert.True(Until(() => character.LevelOutland == 10001));
            // The start point: the gameplay's teardown, then the exit without continue.
            play.Destroy();
            GameStatistic.Instance.SendToServer_EndlessOutlandNotContinue(10001);
            Assert.True(Until(() => character.LevelOutland == 0));
        }

        [Fact]
        public void AnArenaWinOverABetterRankedCharacterTakesItsRankShownBackInTheHall()
        {
            OpenHall("bob", "Bob");
            Restart();
            OpenHall("ann", "Ann");
            SwitchCalledBack();
            BehaviourLocator<ArenaPanel, ArenaBhvr>.GetInstance().OpenWindow();
            CharacterArenaData arena = GameContext<CharacterArenaData>.instance;
            Assert.True(Until(() => arena.GetArenaEnemis().Count == 1));
            Input("click ArenaBhvr/OnChallengeClick 0");
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));

            // The start point: the fight's target success (OutlandSucceed); the settler goes back to the hall.
            GameFlow.GetInstance().GetGamePlay().OutlandSucceed();
            // The server's answer comes while the hall loads (LevelLoader waits before the switch).
            Assert.True(Until(() => arena.SelfRank == 1));
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
            Assert.True(Until(() => Open<TaskOverArenaView>()));
            Assert.True(BehaviourLocator<TaskOverArenaView, UISystem.TaskOverArenaBhvr>.GetInstance().GetBhvr().Win.activeSelf);

            // The arena's records list the win over Bob.
            BehaviourLocator<ArenaPanel, ArenaBhvr>.GetInstance().OpenWindow();
            Input("click ArenaBhvr/OnBattleRecordsClick");
            Assert.True(Until(() => UnityEngine.GameObject.Find("ArenaRecordItem(Clone)0") != null
                && UnityEngine.GameObject.Find("ArenaRecordItem(Clone)0").GetComponent<ArenaRecordItem>().PlayerName.text == "Bob"));
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AttackSuccess), UnityEngine.GameObject.Find("ArenaRecordItem(Clone)0").GetComponent<ArenaRecordItem>().ResultText.text);
        }

        [Fact]
        public void AHuntBegunFromTheHuntingScreenShowsItsResultAndGoesBackToTheHall()
        {
            OpenHall("hunt", "hunt");
            SwitchCalledBack();
            BehaviourLocator<HuntingWindow, UISystem.HuntingBhvr>.GetInstance().OpenWindow();
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);
            Input("click HuntingBhvr/OnBegin");
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));

            // The start point: the target's success as PVESettleAction calls it.
            GameFlow.GetInstance().GetGamePlay().OutlandSucceed();
            Assert.True(Until(() => Open<HuntResultWindow>()));
            CSVData.OutlandData outland = CSVData.Outland.Instance.GetOutlandDataById(9001);
            Assert.Equal(outland.GetCoin.ToString(), BehaviourLocator<HuntResultWindow, UISystem.HuntResultBhvr>.GetInstance().GetBhvr().mCoin.text);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + outland.GetCoin));
            Input("click HuntResultBhvr/hide");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        [Fact]
        public void ATrainingLevelBegunFromTheExperienceScreenGoesBackToTheHallOnItsEnd()
        {
            OpenHall("train", "train");
            SwitchCalledBack();
            BehaviourLocator<FpsExperienceWindow, FpsExperienceBhvr>.GetInstance().OpenWindow();
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);
            Input("click FpsExperienceBhvr/EOnLevelClicked 0");
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            Assert.Equal(7001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);

            // The start point: the target's success; the settler's training branch goes back to the hall.
            GameFlow.GetInstance().GetGamePlay().OutlandSucceed();
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + CSVData.Outland.Instance.GetOutlandDataById(7001).GetCoin));
        }

        [Fact]
        public void AWeeklyStageBegunFromThePortalGivesItsRewardsAndGoesBackToTheHall()
        {
            OpenHall("weekly", "weekly");
            SwitchCalledBack();
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/WeeklyAct");
            Assert.True(Open<WeeklyActData>());
            // It opens on its first tab's stage (the Easy tab on), which the begin plays.
            Assert.True(Until(() => BehaviourLocator<WeeklyActData, WeeklyActFBBhvr>.GetInstance().GetBhvr().StageName.text.Length > 0));
            Input("click WeeklyActFBBhvr/OnBegin");
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            Assert.Equal(14001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);

            // The start point: the target's success; the settler's activity branch goes back to the hall.
            GameFlow.GetInstance().GetGamePlay().OutlandSucceed();
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + CSVData.Outland.Instance.GetOutlandDataById(14001).GetCoin));
            Assert.Equal(1, Hub.OutlandCompleteTimes(14001));
        }

        [Fact]
        public void AWonLevelKeepsTheStarsItsAchievementsReportAndALostOneAddsNone()
        {
            // The level's star achievements (2001: in time, kills, a custom prop) started as
            // GamePlay.OnResourcesLoaded starts them.
            GamePlay play = Begin("star", 2001);
            play.AchieveCenter.Start();
            play.OutlandFailed();
            Assert.True(Until(() => Open<TaskOverFailView>()));
            Assert.Equal(0, Hub.GetOutlandStarBits(2001));
            Input("click TaskOverFailBhvr/OnConfirm");
            SwitchCalledBack();

            GamePlayInitParam param = new GamePlayInitParam();
            param.OutlandId = 2001;
            param.MainCid = Hub.Cid;
            GameFlow.GoToNextBattle(param);
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            play = GameFlow.GetInstance().GetGamePlay();
            play.AchieveCenter.Start();
            play.OutlandSucceed();
            int bits = 0;
            for (int i = 0; i < (int)GamePlayAchieve.AchievePos.Count; i++)
            {
                bits |= play.AchieveCenter.IsAchieved((GamePlayAchieve.AchievePos)i) ? 1 << i : 0;
            }
            Assert.True(Until(() => Open<TaskOverMainMapView>()));
            Assert.True(Until(() => Hub.GetOutlandStarBits(2001) == bits));
            Assert.Equal(1, bits);
            Input("click TaskOverMainMapBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        [Fact]
        public void RunningOutOfTimeAndGivingUpTheReviveLosesTheLevel()
        {
            GamePlay play = Begin("time", 1001);
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);

            // The start point: the time-up revive offer as GetRestTime makes it once the time is out.
            play.WaitRevive(RevivePanel.ReviveType.TEAM_REVIVE, DieType.TIMEUP);
            Assert.True(Open<RevivePanel>());
            Input("click ReviveBhvr/OnGiveUp");
            Assert.True(Until(() => Open<TaskOverFailView>() && Hub.OutlandCompleteTimes(1001) == 1));
            Assert.Equal(coins, Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin));
            Input("click TaskOverFailBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        [Fact]
        public void ThePauseResumesTheLevelAndItsLeaveLosesItAndGoesBackToTheHall()
        {
            Begin("pause", 1001);
            PauseView pause = BehaviourLocator<PauseView, UISystem.PauseBhvr>.GetInstance();
            Input("key Escape");
            Assert.True(pause.isActive);
            Input("click PauseBhvr/OnResume");
            Assert.False(pause.isActive);

            // Put in the background (the engine's OnApplicationPause), the menu opens; its wait for
            // the frame's end stops at PauseWaitCoroutine's hidden state (ConstantTable 238491). The
            // start point: the step it runs then (ApplyPauseSettings). Resume runs the game again.
            Object.FindObjectOfType<EventMonitor>().OnApplicationPause(true);
            Assert.True(pause.isActive);
            typeof(PauseView).GetMethod("ApplyPauseSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pause, null);
            Assert.Equal(0f, Time.timeScale);
            Input("click PauseBhvr/OnResume");
            Assert.False(pause.isActive);
            Assert.Equal(1f, Time.timeScale);

            // The key let go for a frame first, as between two presses.
            Input("wait 1", "key Escape", "click PauseBhvr/OnQuit");
            Assert.True(GamePlaySettler.Instance.IsOver);
            Assert.True(Until(() => Open<TaskOverFailView>() && Hub.OutlandCompleteTimes(1001) == 1));
            Input("click TaskOverFailBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }

        [Fact]
        public void TheKillsALevelReportsCountOnTheServerUntilTheirTaskIsFinished()
        {
            GamePlay play = Begin("kills", 1001);
            CharacterQuestData quests = GameContext.Quest;
            Assert.Equal(ETaskState.EGoing, quests.GetTaskById(1001).State);

            // The level's kill events are batched by CounterTrigger and sent by the settlement
            // (SendEventToServer), whose TaskCounterCsv.IsFillCondition stops at the packet's
            // MapFlags sized by the hidden ConstantTable 20736. The start point: the batch's packet
            // as SendAllEventToServer sends it (ten kills, the kill task's counter), then the
            // target's success.
            NetworkDispatcher.Send(new PlayerMapAckPacket((uint)EEventId.KILLMONSTER, new int[6], 10));
            play.OutlandSucceed();
            Assert.True(Until(() => quests.GetTaskById(1001).State == ETaskState.EFinish));
            Input("click TaskOverMainMapBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
        }
    }
}
