/*
 * Boots to the login window, then drives its buttons by sending their group keys straight into
 * each behaviour's MessageRespond as normal triggers. Replies that come later are waited for by
 * stepping the engine loop. The tests then read the panel inputs, the account file and the
 * configured language.
 */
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
    /// The login screen's buttons, clicked on the window the boot opens (no game server runs).
    /// </summary>
    public class LoginWindowTests : DataTest
    {
        static LoginBhvr BootToLogin()
        {
            Assert.True(Boot(LoginOpen));
            return BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance().GetBhvr();
        }

        static void Click(UIBehavior bhvr, Enum key)
        {
            // The message is the sender object, the key's enum value as an int, and the trigger
            // type, so a key of any enum type works.
            bhvr.MessageRespond(new object[] { bhvr.gameObject, Convert.ToInt32(key), (int)UIMessageTriger.Trigger.Normal });
        }

        static void Until(Func<bool> done)
        {
            // The condition is checked before each step, so one already true steps nothing; after
            // ten seconds this returns without failing and leaves the caller's assert to fail.
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 10; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
        }

        [Fact]
        public void StartWithoutAStoredAccountOpensTheTestPanelAndATypedLoginIsStoredAndTried()
        {
            LoginBhvr login = BootToLogin();
            AccountDialogDevTest panel = login.LoginAndRegPanel;
            // Leftover text shows that opening the panel clears the name input.
            panel.NameInput.value = "left over";

            Click(login, LoginBhvr.GroupKey.OnLoginBtnClick);
            Until(() => panel.gameObject.activeSelf);
            Assert.Equal(string.Empty, panel.NameInput.value);

            panel.NameInput.value = "tester";
            panel.PasswordInput.value = "secret";
            Click(login, LoginBhvr.GroupKey.LoginClicked);
            // The account is written while the click is handled, so it can be read at once without
            // stepping.
            Assert.Equal("tester", LocalFileUtil.ReadAccountFromFile()[0].UserName);
            Until(() => login.MessageboxObj.activeSelf);
            Assert.True(login.MessageboxObj.activeSelf);
        }

        [Fact]
        public void TheLanguageButtonsStepTheConfiguredLanguage()
        {
            LoginBhvr login = BootToLogin();
            int before = ConfigData.Instance.GetValue(ConfigData.ConfigEnum.Language);
            Click(login, LoginBhvr.GroupKey.OnLanguageRight);
            Assert.NotEqual(before, ConfigData.Instance.GetValue(ConfigData.ConfigEnum.Language));
            Click(login, LoginBhvr.GroupKey.OnLanguageLeft);
            // Stepping right, then left, must land back on the starting language.
            Assert.Equal(before, ConfigData.Instance.GetValue(ConfigData.ConfigEnum.Language));
        }

        [Fact]
        public void ARandomNameComesFromTheRoleNameTable()
        {
            BootToLogin();
            CreateCharBhvr create = BehaviourLocator<CreateCharPanel, CreateCharBhvr>.GetInstance().GetBhvr();
            Click(create, CreateCharBhvr.GroupKey.ChangeRandomName);
            Assert.Contains(create.CharName.value, new[] { "Jack", "Leon", "Max", "Rex", "Finn", "Cole" });
        }
    }
}
