using System;
using System.Diagnostics;
using System.Threading;
using Gameplay;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall as UIManager.SwitchHall opens it, on a character the client holds after login
    /// (the hall level's own load stops at AtlasSwitcher's hidden atlas types).
    /// </summary>
    public class HallTests : DataTest
    {
        static GameHallWindow OpenHall()
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); (BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar() == null || BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar().GetBhvr() == null) && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            CharacterDataHub hub = GameContext.SetCurrentCharacter(7);
            hub.PlayerData.Nickname = "Ann";
            hub.UpdateCoin((byte)ECoinFamily.E_CoinFamily_Energy, 30);
            UIManager.SwitchHall();
            return BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar();
        }

        static void Click(UIBehavior owner, object groupKey)
        {
            GameObject widget = new GameObject(groupKey.ToString());
            widget.transform.SetParent(owner.transform);
            widget.AddComponent<UIMessageTriger>().groupKey = (int)groupKey;
            widget.SendMessage("OnClick");
        }

        [Fact]
        public void TheHallShowsTheServersUpdatesAndALevelRiseOpensTheLevelUpWindow()
        {
            GameHallWindow hall = OpenHall();
            Assert.True(hall.isActive);
            Assert.Equal("Ann", hall.GetBhvr().RoleName.text);
            Assert.Equal("30", hall.GetBhvr().EnergyText.text);
            CharacterDataHub hub = GameContext.GetInstance();
            hub.UpdateCoin((byte)ECoinFamily.E_CoinFamily_Energy, 12);
            Assert.Equal("12", hall.GetBhvr().EnergyText.text);

            Click(hall.GetBhvr(), GameHallBhvr.GroupKey.HeadBtnMsg);
            MySelfInfo info = BehaviourLocator<MySelfInfo, MySelfInfoBhvr>.GetTaskProgressBar();
            Assert.True(info.isActive && hall.isActive);
            Assert.Equal("Ann", info.GetBhvr().RoleName.text);

            hub.UpdateLevel(1, 0);
            hub.UpdateLevel(3, 0);
            LevelUpWindow levelUp = BehaviourLocator<LevelUpWindow, LevelUpBhvr>.GetTaskProgressBar();
            Assert.True(levelUp.isActive);
            Assert.Equal("3", levelUp.GetBhvr().CurLevelIndex.text);
            Click(levelUp.GetBhvr(), LevelUpBhvr.GroupKey.OnHideBtn);
            Assert.False(levelUp.isActive);
        }
    }
}
