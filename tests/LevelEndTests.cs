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
        static readonly FieldInfo s_Pending = typeof(LevelLoader).GetField("mLevelToSwitch", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly FieldInfo s_Target = typeof(LevelLoader).GetField("mTargetLevel", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>What the atlas switch's callback in LevelLoader.DelayLoadLevel does for the pending level.</summary>
        static LevelInfo SwitchCalledBack()
        {
            Until(() => (LevelInfo)s_Pending.GetValue(LevelLoader.Instance) != LevelInfo.InvalidLevel);
            LevelInfo level = (LevelInfo)s_Pending.GetValue(LevelLoader.Instance);
            s_Target.SetValue(LevelLoader.Instance, level);
            ResKit.DynamicSceneLoader.LoadScene(ResKit.SceneType.World, level.Name);
            Until(() => (LevelInfo)s_Pending.GetValue(LevelLoader.Instance) == LevelInfo.InvalidLevel);
            return level;
        }

        /// <summary>The outland begun from the hall as its screen begins it, loaded up to the player's join.</summary>
        static GamePlay Begin(string account, int outlandId)
        {
            OpenHall(account, account);
            SwitchCalledBack();
            GamePlayInitParam param = new GamePlayInitParam();
            param.OutlandId = outlandId;
            param.MainCid = GameContext.GetInstance().Cid;
            GameFlow.GoToNextBattle(param);
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            return GameFlow.GetInstance().GetGamePlay();
        }

        static CharacterDataHub Hub
        {
            get { return GameContext.GetInstance(); }
        }

        [Fact]
        public void ACampaignLevelWonGivesItsRewardsShowsThemAndGoesBackToTheHall()
        {
            GamePlay play = Begin("win", 1001);
            // The hall's data as the level began (the server's answer to the start changes none).
            uint energy = Hub.GetCoin(ECoinFamily.E_CoinFamily_Energy);
            uint coins = Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin);

            // The start point: the target's success as PVESettleAction calls it.
            play.OutlandSucceed();
            Assert.True(Until(() => Open<TaskOverMainMapView>()));
            UISystem.TaskOverMainMapBhvr view = BehaviourLocator<TaskOverMainMapView, UISystem.TaskOverMainMapBhvr>.GetTaskProgressBar().GetBhvr();
            CSVData.OutlandData outland = CSVData.Outland.Instance.GetOutlandDataById(1001);
            Assert.Equal(outland.GetExp.ToString(), view.Exp.text);
            Assert.True(Until(() => Hub.GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + outland.GetCoin));
            Assert.Equal(energy - outland.CostEnergy, Hub.GetCoin(ECoinFamily.E_CoinFamily_Energy));
            Assert.Equal(1, Hub.OutlandCompleteTimes(1001));

            Input("click TaskOverMainMapBhvr/OnConfirm");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);
            Assert.Null(GameFlow.GetInstance().GetGamePlay());
        }
    }
}
