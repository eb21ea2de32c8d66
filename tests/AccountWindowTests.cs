using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
    public class AccountWindowTests : DataTest, IDisposable
    {
        public AccountWindowTests()
        {
            ForgetWindows();
        }

        void IDisposable.Dispose()
        {
            ForgetWindows();
            Dispose();
        }

        /// <summary>
        /// UIManager makes its windows once a process and each window type caches its instance, so
        /// a boot after another one in the test process starts from no windows, as a fresh player does.
        /// </summary>
        static void ForgetWindows()
        {
            BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            Dictionary<Type, Type> registered = (Dictionary<Type, Type>)typeof(UIManager).GetField("mTypeDic", statics).GetValue(null);
            foreach (Type window in registered.Values)
            {
                Type locator = window;
                while (!locator.IsGenericType || locator.GetGenericTypeDefinition() != typeof(BehaviourLocator<,>))
                {
                    locator = locator.BaseType;
                }
                locator.GetField("_win", statics).SetValue(null, null);
            }
            registered.Clear();
            ((IDictionary)typeof(UIManager).GetField("mWindowDic", statics).GetValue(null)).Clear();
        }

        static bool LoginOpen()
        {
            return BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar() != null
                && BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar().isActive
                && !BehaviourLocator<LoadingWindow, LoadingBhvr>.GetTaskProgressBar().isActive;
        }

        static void BootToLogin()
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            RunUntil(LoginOpen, 3000);
            Assert.True(LoginOpen());
        }

        /// <summary>Holds the key as a host does (the stand-in keeps the wanted keys and reads them each frame).</summary>
        static void HoldKey(KeyCode key)
        {
            HashSet<KeyCode> wanted = (HashSet<KeyCode>)typeof(Input).GetField("s_Wanted", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            wanted.Add(key);
        }

        [Fact]
        public void EscapeOnTheLoginScreenAsksToQuitAndItsOkQuits()
        {
            BootToLogin();
            HoldKey(KeyCode.Escape);
            EngineLoop.Step();
            MessageBox box = BehaviourLocator<MessageBox, MessageBoxBhvr>.GetTaskProgressBar();
            Assert.True(box.isActive);
            box.GetBhvr().MessageRespondOneParam(new object[] { box.GetBhvr().gameObject, (int)MessageBoxBhvr.GroupKey.OnBtnClick, 0, (int)MessageBox.ButtonType.OK });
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
            Menu menu = BehaviourLocator<Menu, MenuBhvr>.GetTaskProgressBar();
            menu.OpenWindow();
            menu.GetBhvr().MessageRespond(new object[] { menu.GetBhvr().gameObject, (int)MenuBhvr.GroupKey.ClickReturnLogining, 0 });
            Assert.True(BehaviourLocator<LoadingWindow, LoadingBhvr>.GetTaskProgressBar().isActive);
            Assert.False(EngineLoop.QuitRequested);
        }
    }
}
