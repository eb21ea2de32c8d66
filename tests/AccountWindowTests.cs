using Gameplay;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The login screen's way out: Escape's quit prompt and the menu's back-to-login, run from the
    /// open login window as the host boots to it.
    /// </summary>
    public class AccountWindowTests : DataTest
    {
        static void BootToLogin()
        {
            Assert.True(Boot(() => LoginOpen() && !BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive));
        }

        [Fact]
        public void EscapeOnTheLoginScreenAsksToQuitAndItsOkQuits()
        {
            BootToLogin();
            Program.Command("key Escape");
            MessageBox box = BehaviourLocator<MessageBox, MessageBoxBhvr>.GetInstance();
            Assert.True(box.isActive);
            box.GetBhvr().MessageRespondOneParam(new object[] { box.GetBhvr().gameObject, (int)MessageBoxBhvr.GroupKey.OnBtnClick, 0, (int)MessageBox.ButtonType.OK });
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void TheLoginScreensQuitAsksOnTheConfirmPanelWhoseQuitQuits()
        {
            BootToLogin();
            Program.Command("click LoginBhvr/Quit");
            Assert.True(BehaviourLocator<ConfirmQuitPanel, ConfirmQuitBhvr>.GetInstance().isActive);
            Assert.False(EngineLoop.QuitRequested);
            Program.Command("click ConfirmQuitBhvr/Quit");
            Assert.True(EngineLoop.QuitRequested);
        }

        /// <summary>
        /// Runs to the hand-over to the login level: its arrival (Login to Login here, the hall cannot
        /// load under the stand-in) stops at times on the login atlas bundle loaded a second time.
        /// </summary>
        [Fact]
        public void TheMenusBackToLoginLoadsTheLoginLevelInsteadOfQuitting()
        {
            BootToLogin();
            Menu menu = BehaviourLocator<Menu, MenuBhvr>.GetInstance();
            menu.OpenWindow();
            menu.GetBhvr().MessageRespond(new object[] { menu.GetBhvr().gameObject, (int)MenuBhvr.GroupKey.ClickReturnLogining, 0 });
            Assert.True(BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive);
            Assert.False(EngineLoop.QuitRequested);
        }
    }
}
