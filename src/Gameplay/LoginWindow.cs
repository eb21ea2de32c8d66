using CSVData;
using GameUpdate;
using System.Collections;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for login, paired with LoginBhvr.
    /// </summary>
    public sealed class LoginWindow : BehaviourLocator<LoginWindow, UISystem.LoginBhvr>
    {
        private static System.Comparison<UserAccount> accountComparison;
        private string updateText = "数据更新";
        private bool isInitialized = false;
        private int loginStep = 0;
        private bool isLoginStarted = false;
        private List<UISystem.LoginAction> loginActions;
        public bool isAutoLogin;
        public float reconnectTimer;
        public bool isConnecting;
        private float progressStep;
        private float progressMax;
        /// <summary>
        /// Set once the accounts have been fetched, so the fetch happens only once.
        /// </summary>
        private bool hasFetchedAccounts = false; //判断是否要获取所有帐号信息，只获取一次
        public UserAccount currentAccount; //当前选中的服务器列表中的某一帐号
        private int actionIndex = 0;
        private int retryCount = 0;
        private CharacterZoneInfo.ZoneInfoNode selectedZone;
        private int zoneId;
        private int serverId;

        /// <summary>
        /// Waits one second before loading the advertising config from the web.
        /// </summary>
        private static IEnumerator AdvConfigLoadRoutine()
        {
            yield return new WaitForSeconds(1f);
            AdvConfig.Instance.BeginLoadFromWeb();
        }

        /// <summary>
        /// Runs the current login action after 0.1 s; actionIndex must be inside loginActions or
        /// the indexer throws.
        /// </summary>
        private IEnumerator LoginActionRoutine()
        {
            yield return new WaitForSeconds(0.1f);
            loginActions[actionIndex].Do();
        }

        /// <summary>The window's Bhvr.</summary>
        public LoginBhvr NewUI
        {
            get { return GetBhvr(); }
        }

        /// <summary>The zone the player picked, null before a pick.</summary>
        public CharacterZoneInfo.ZoneInfoNode SelectedZone
        {
            get { return selectedZone; }
            set { selectedZone = value; }
        }

        /// <summary>
        /// Opens the login window on its first stage (the account); the login actions of the channel
        /// are made on the first call. show false closes it.
        /// </summary>
        public void SwitchToPCLogin(bool show)
        {
            if (!show)
            {
                CloseWindow();
                return;
            }
            if (!isInitialized)
            {
                isInitialized = true;
                loginActions = new List<LoginAction>();
                if (LoginAction.LoginActionGroup == LoginActionGroup.DevTest)
                {
                    loginActions.Add(new LoginActionDevTest1st(this));
                    loginActions.Add(new LoginActionDevTest2nd(this));
                }
                else
                {
                    loginActions.Add(new LoginActionCommonSDK1st(this));
                    loginActions.Add(new LoginActionCommonSDK2nd(this));
                }
            }
            actionIndex = 0;
            loginStep = 0;
            isLoginStarted = false;
            OpenWindow();
            loginActions[actionIndex].ShowUI();
        }

        /// <summary>No zone is picked yet: shows the zone list so the player picks one.</summary>
        public void Do()
        {
            UITools.SetActive(NewUI.ZoneListObj, true);
        }

        /// <summary>Logs in with a stored account (a guest or a test account).</summary>
        public void Do(UserAccount account)
        {
            currentAccount = account;
            isLoginStarted = true;
            ChatRequester.ReqLogin(account);
        }

        /// <summary>Logs in with the account the channel SDK returned.</summary>
        public void Do(EAccountSystemType asType, string uId, string loginCode)
        {
            isLoginStarted = true;
            ChatRequester.ReqLogin(asType, uId, loginCode);
        }

        /// <summary>Shows the login screen's message box with the text; btnCount 0 hides its button.</summary>
        public void ShowDailog(StaticText.TextType textType, bool show, int btnCount)
        {
            UITools.SetActive(NewUI.MessageboxObj, show);
            UITools.SetActive(NewUI.MessageboxBtnObj, btnCount > 0);
            UITools.FillLabel(NewUI.MessageboxText, StaticText.LoadString(textType));
        }
    }
}
