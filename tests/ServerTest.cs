using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServer;
using Gameplay;
using UISystem;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs against the game server stand-in started in-process, from the boot to the login window;
    /// a player's input goes through the host's commands, as the host's standard input gives them.
    /// </summary>
    public abstract class ServerTest : DataTest
    {
        protected readonly Server Server = new Server(RepoData, Path.Combine(AppContext.BaseDirectory, "zones.csv"));

        protected ServerTest()
        {
            if (!Boot(LoginOpen))
            {
                Server.Dispose();
                Assert.Fail("the boot did not reach the login window");
            }
        }

        public override void Dispose()
        {
            SessionManager.GetInstance().OnlyCleanData();
            Server.Dispose();
            base.Dispose();
        }

        static readonly System.Reflection.FieldInfo s_Pending = typeof(GameBase.LevelLoader).GetField("mLevelToSwitch", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        static readonly System.Reflection.FieldInfo s_Target = typeof(GameBase.LevelLoader).GetField("mTargetLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        /// <summary>What the atlas switch's callback in LevelLoader.DelayLoadLevel does for the pending level.</summary>
        protected static GameBase.LevelInfo SwitchCalledBack()
        {
            Until(() => (GameBase.LevelInfo)s_Pending.GetValue(GameBase.LevelLoader.Instance) != GameBase.LevelInfo.InvalidLevel);
            GameBase.LevelInfo level = (GameBase.LevelInfo)s_Pending.GetValue(GameBase.LevelLoader.Instance);
            s_Target.SetValue(GameBase.LevelLoader.Instance, level);
            if (level.IsSyncLevel())
            {
                UnityEngine.Application.LoadLevel(level.Name);
            }
            else
            {
                ResKit.DynamicSceneLoader.LoadScene(ResKit.SceneType.World, level.Name);
            }
            Until(() => (GameBase.LevelInfo)s_Pending.GetValue(GameBase.LevelLoader.Instance) == GameBase.LevelInfo.InvalidLevel);
            return level;
        }

        /// <summary>The outland begun from the hall as its screen begins it, loaded up to the player's join.</summary>
        protected static GameBase.GamePlay Begin(string account, int outlandId)
        {
            OpenHall(account, account);
            SwitchCalledBack();
            GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
            param.OutlandId = outlandId;
            param.MainCid = GameContext.GetInstance().Cid;
            GameFlow.GoToNextBattle(param);
            SwitchCalledBack();
            Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<GameBase.Pawn>() != null));
            return GameFlow.GetInstance().GetGamePlay();
        }

        /// <summary>An npc of the level, made as a spawn point makes it.</summary>
        protected static GameAI.AIPawn Bot(GameBase.GamePlay play, int npcId)
        {
            NpcSpawnData data = new NpcSpawnData(new NpcSpawnPoint());
            data.NpcId = npcId;
            return GameAI.AIPawn.CreateBot(data, play.GameLevel);
        }

        /// <summary>The attacker's hit on the target's body, as the local player's shot makes it.</summary>
        protected static void Hit(GameBase.PawnBase target, GameBase.PawnBase attacker, float damage, float criticalRate)
        {
            DamageParam param = DamageParam.Pop();
            param.SetParam(target.Position, UnityEngine.Vector3.forward, damage, AttackerType.LocalPlayer, attacker, 0, HitBoxPos.Body, 0, 0, criticalRate);
            target.TakeDamage(param);
        }

        /// <summary>Runs the host's commands, one a line.</summary>
        protected static void Input(params string[] lines)
        {
            foreach (string line in lines)
            {
                Program.Command(line);
            }
        }

        /// <summary>Runs frames in real time until done, at most 60 s (a queued message shows for its ShowTime each).</summary>
        protected static bool Until(Func<bool> done)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 60; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            return done();
        }

        protected static bool Open<TWindow>() where TWindow : BgmController
        {
            TWindow window = UIManager.FindWindow<TWindow>();
            return window != null && window.isActive;
        }

        /// <summary>Whether the notify box shows the server's error.</summary>
        protected static bool Refused(EErrorCode code)
        {
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            return box.isActive && box.GetBhvr().MessageText.text == ServerMessageHandler.GetMessageContent(code);
        }

        /// <summary>Logs the account in from the login screen's other-account panel (a new name
        /// registers); true once the zones came.</summary>
        protected static bool LogIn(string account, string password)
        {
            Input("click LoginBhvr/OnOtherAccount", "type LoginBhvr/LoginAndRegPanel/NameInput " + account,
                "type LoginBhvr/LoginAndRegPanel/PasswordInput " + password, "click LoginBhvr/LoginClicked");
            return Until(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0 || Open<NotifyMessageBox>())
                && CharacterZoneInfo.GetPublicZoneInfo().Count > 0;
        }

        /// <summary>Quits and starts the game again, as a second run of the host with the server still up.</summary>
        protected static void Restart()
        {
            SessionManager.GetInstance().OnlyCleanData();
            EngineLoop.Reset();
            DropEarlierWindows();
            Assert.True(Boot(LoginOpen));
        }

        /// <summary>
        /// Picks the zone (its row in the list) and starts; where the server asks for a character,
        /// types its name and creates it. True once the character's info came.
        /// </summary>
        protected static bool EnterZone(int row, string character)
        {
            Input("click LoginBhvr/OnChoiceZoneClick", "click LoginBhvr/ChoosZonePanel/AllZoneEndlessList/UIGrid/ChooseZoneItem(Clone)" + row,
                "click LoginBhvr/OnLoginBtnClick");
            Until(() => GameContext.GetInstance() != null || Open<CreateCharPanel>() || Open<NotifyMessageBox>());
            if (Open<CreateCharPanel>())
            {
                Input("type CreateCharBhvr/CharName " + character, "click CreateCharBhvr/CreateChar");
            }
            // The info ends with the level (PlayerExpPacket after the full info).
            return Until(() => GameContext.GetInstance() != null && GameContext.GetInstance().CharacterName == character
                    && GameContext.GetInstance().GetLevel() > 0 || Open<NotifyMessageBox>())
                && GameContext.GetInstance() != null;
        }

        /// <summary>
        /// The hall as UIManager.SwitchHall opens it on the character that entered (the hall level's
        /// own load stops at AtlasSwitcher's hidden atlas types).
        /// </summary>
        protected static GameHallWindow OpenHall(string account, string character)
        {
            Assert.True(LogIn(account, "pw"));
            Assert.True(EnterZone(0, character));
            UIManager.SwitchHall();
            return BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance();
        }
    }
}
