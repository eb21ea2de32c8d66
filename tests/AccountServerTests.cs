using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Gameplay;
using GameServer;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game booted once to its login screen, on the repository's data, for the tests of a class.
    /// </summary>
    public sealed class BootedGame : IDisposable
    {
        readonly string mPersistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public BootedGame()
        {
            EngineLoop.DataRoot = DataTest.RepoData;
            EngineLoop.PersistentRoot = mPersistent;
            EngineLoop.Reset();
            GameUpdate.ProxyDownloader.Clear();
            // UIManager keeps its windows for the process and its Init runs once: after an earlier
            // test's boot, Loading stops at Init, so the boot goes on from StartGame as Loading would.
            bool bootedBefore = UIManager.FindWindow<LoginWindow>() != null;
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            if (bootedBefore)
            {
                Assert.True(AccountServerTests.Run(() => GameBase.Loading.Instance != null));
                float start = Time.realtimeSinceStartup;
                AccountServerTests.Run(() => Time.realtimeSinceStartup > start + 1f);
                GameBase.Loading.Instance.StartGame();
            }
            Assert.True(AccountServerTests.Run(() => GameBase.LevelLoader.Instance != null
                && GameBase.LevelLoader.Instance.LevelLoaded.Type == GameBase.LevelType.Login
                && BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar().isActive));
        }

        public void Dispose()
        {
            // UIManager's windows outlive the engine. Going back to login leaves the loading screen up
            // (the login level waits for the hall's, which the stand-in's atlas types stop): closed.
            BehaviourLocator<LoadingWindow, LoadingBhvr>.GetTaskProgressBar().CloseWindow();
            EngineLoop.Reset();
            try { Directory.Delete(mPersistent, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The login as the client joins it (SessionManager, SessionService, ChatRequester), from the
    /// booted login screen, against the game server stand-in started in-process for each test.
    /// </summary>
    public class AccountServerTests : IClassFixture<BootedGame>, IDisposable
    {
        readonly Server mServer = new Server(DataTest.RepoData, Path.Combine(AppContext.BaseDirectory, "zones.csv"));

        public void Dispose()
        {
            SessionManager.GetInstance().OnlyCleanData();
            mServer.Dispose();
        }

        public static bool Run(Func<bool> done)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            return done();
        }

        static void Login(string name, string password)
        {
            SessionManager.GetInstance().OnlyCleanData();
            UserAccount account = new UserAccount();
            account.UserName = name;
            account.Password = password;
            ChatRequester.ReqLogin(account);
        }

        /// <summary>Logs a new account in and asks for its character in the first zone, under the name.</summary>
        static void Create(string account, string character)
        {
            Login(account, "pw");
            Assert.True(Run(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0));
            Action<ushort> name = job => SessionService.GetInstance().SendEnter(character);
            SessionService.GetInstance().CreateCharacter += name;
            try
            {
                ChatRequester.ReqCheckName(CharacterZoneInfo.GetPublicZoneInfo()[0].ZoneId);
                Run(() => Playing(character) || Refused(EErrorCode.E_ECode_CreateChar_HaveSameOne));
            }
            finally
            {
                SessionService.GetInstance().CreateCharacter -= name;
            }
        }

        static bool Playing(string character)
        {
            return GameContext.GetInstance() != null && GameContext.GetInstance().CharacterName == character;
        }

        /// <summary>Whether the client shows the error.</summary>
        static bool Refused(EErrorCode code)
        {
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar();
            return box.isActive && box.GetBhvr().MessageText.text == ServerMessageHandler.GetMessageContent(code);
        }

        [Fact]
        public void ANewAccountGetsTheZonesMakesItsCharacterAndReceivesItsInfo()
        {
            Create("ann", "Ann");
            Assert.True(Playing("Ann"));
            Assert.Equal(3, CharacterZoneInfo.GetPublicZoneInfo().Count);
            Assert.Equal(1u, GameContext.GetInstance().GetLevel());
        }

        [Fact]
        public void AKnownAccountWithAnotherPasswordIsRefused()
        {
            Login("ann", "pw");
            Assert.True(Run(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0));
            Login("ann", "wrong");
            Assert.True(Run(() => Refused(EErrorCode.E_ECode_Login_Password)));
            Assert.Empty(CharacterZoneInfo.GetPublicZoneInfo());
        }

        [Fact]
        public void ANameInUseIsRefused()
        {
            Create("ann", "Ann");
            Create("bob", "Ann");
            Assert.True(Refused(EErrorCode.E_ECode_CreateChar_HaveSameOne));
            Assert.Null(GameContext.GetInstance());
        }

        [Fact]
        public void ALostSessionOffersToReconnectAndGoingToLoginOpensTheLoginScreen()
        {
            Create("ann", "Ann");
            NetReconnMessage reconnect = BehaviourLocator<NetReconnMessage, NetReconnMessageBhvr>.GetTaskProgressBar();
            Assert.False(reconnect.isActive);
            mServer.Dispose();
            Assert.True(Run(() => reconnect.isActive));
            reconnect.GetBhvr().MessageRespond(new object[] { reconnect.GetBhvr().gameObject, (int)NetReconnMessageBhvr.GroupKey.OnGotoLogin, (int)UIMessageTriger.Trigger.Normal });
            Assert.False(reconnect.isActive);
            Assert.True(BehaviourLocator<LoadingWindow, LoadingBhvr>.GetTaskProgressBar().isActive);
            Assert.Null(GameContext.GetInstance());
        }
    }
}
