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
                CoroutineUtil.StartCoroutine(AdvConfigLoadRoutine());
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
            NewUI.LanguageSel.SetCurLanguage((ConfigData.ELanguages)ConfigData.Instance.GetValue(ConfigData.ConfigEnum.Language));
        }

        /// <summary>Follows the session: the zone lists coming in mean the account is logged in.</summary>
        public override void Init()
        {
            SessionService.GetInstance().ZoneListChanged += OnZoneListChanged;
        }

        /// <summary>Answers every button of the login screen.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            LoginBhvr ui = GetBhvr();
            ui.RegisterMessage(LoginBhvr.GroupKey.OnLoginBtnClick, OnLoginBtnClick);
            ui.RegisterMessage(LoginBhvr.GroupKey.LoginClicked, LoginClicked);
            ui.RegisterMessage(LoginBhvr.GroupKey.RegClicked, RegClicked);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnLocalAccount, OnLocalAccount);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnOtherAccount, OnOtherAccount);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnNewBtnClick, OnOtherAccount);
            ui.RegisterMessage(LoginBhvr.GroupKey.DeleteClicked, DeleteClicked);
            ui.RegisterMessage(LoginBhvr.GroupKey.TrialPlay, TrialPlay);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnQQClicked, OnChannelLogin);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnWeixinClicked, OnChannelLogin);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnChoiceZoneClick, OnChoiceZoneClick);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnHClick, OnHClick);
            ui.RegisterMessage(LoginBhvr.GroupKey.LeftClicked, LeftClicked);
            ui.RegisterMessage(LoginBhvr.GroupKey.RightClicked, RightClicked);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnLanguageLeft, OnLanguageLeft);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnLanguageRight, OnLanguageRight);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnInfoClick, OnInfoClick);
            ui.RegisterMessage(LoginBhvr.GroupKey.HideNotify, HideNotify);
            ui.RegisterMessage(LoginBhvr.GroupKey.OnNotifyClickCloseBtn, OnNotifyClickCloseBtn);
            ui.RegisterMessage(LoginBhvr.GroupKey.Quit, () => BehaviourLocator<ConfirmQuitPanel, ConfirmQuitBhvr>.GetInstance().OpenWindow());
        }

        /// <summary>The start button runs the login action of the current stage.</summary>
        private void OnLoginBtnClick()
        {
            CoroutineUtil.StartCoroutine(LoginActionRoutine());
        }

        /// <summary>
        /// The first zone list after a login moves the screen to its second stage (the zone); a list
        /// on screen is refreshed.
        /// </summary>
        private void OnZoneListChanged()
        {
            if (actionIndex == 0 && isLoginStarted)
            {
                actionIndex = 1;
                loginActions[actionIndex].ShowUI();
            }
            if (NewUI.ChoosZonePanel.gameObject.activeSelf)
            {
                NewUI.ChoosZonePanel.Show();
            }
        }

        /// <summary>
        /// The account typed in the test login panel, which then closes; null while its name is empty.
        /// </summary>
        private UserAccount TypedAccount()
        {
            AccountDialogDevTest panel = NewUI.LoginAndRegPanel;
            if (string.IsNullOrEmpty(panel.NameInput.value))
            {
                return null;
            }
            UserAccount account = new UserAccount();
            account.UserName = panel.NameInput.value;
            account.Password = panel.PasswordInput.value;
            account.ASType = EAccountSystemType.E_AccountSystemType_Self;
            UITools.SetActive(panel.gameObject, false);
            return account;
        }

        /// <summary>Logs in with the typed name and password.</summary>
        private void LoginClicked()
        {
            UserAccount account = TypedAccount();
            if (account != null)
            {
                Do(account);
            }
        }

        /// <summary>Registers the typed name and password: the login goes out in register mode.</summary>
        private void RegClicked()
        {
            UserAccount account = TypedAccount();
            if (account != null)
            {
                Do(account);
                GameContext.GetAccountInfo().LoginMode = AccountInfo._LoginType.NormalRegister;
            }
        }

        /// <summary>The account entry opens the account panel of the current stage.</summary>
        private void OnLocalAccount()
        {
            loginActions[actionIndex].OnAccountClick();
        }

        /// <summary>Another or a new account: the test login panel opens empty.</summary>
        private void OnOtherAccount()
        {
            UITools.SetActive(NewUI.LoginAndRegPanel.gameObject, true);
            NewUI.LoginAndRegPanel.OnPopulateView(AccountDialogDevTest.ViewNoAccount);
        }

        /// <summary>Forgets the stored account the entry shows (the last used one).</summary>
        private void DeleteClicked()
        {
            List<UserAccount> accounts = LocalFileUtil.ReadAccountFromFile();
            if (accounts.Count > 0)
            {
                accounts.RemoveAt(0);
                LocalFileUtil.WriteAccountsToFile(accounts);
            }
            loginActions[actionIndex].ShowUI();
        }

        /// <summary>Plays as a guest: the stored guest account, or a new one the server registers.</summary>
        private void TrialPlay()
        {
            UserAccount guest = LocalFileUtil.ReadAccountFromFile().Find(a => a.IsGuest);
            if (guest == null)
            {
                guest = new UserAccount();
                guest.IsGuest = true;
            }
            Do(guest);
        }

        /// <summary>QQ and Weixin log in through the channel SDK, which answers to the SDK login flow.</summary>
        private void OnChannelLogin()
        {
            CommonSDKCaller.Relogin();
        }

        /// <summary>Opens the zone list, filled from the zones the server sent.</summary>
        private void OnChoiceZoneClick()
        {
            UITools.SetActive(NewUI.ZoneListObj, true);
            NewUI.ChoosZonePanel.Show();
        }

        /// <summary>Closes the zone list.</summary>
        private void OnHClick()
        {
            NewUI.ChoosZonePanel.Hide();
            UITools.SetActive(NewUI.ZoneListObj, false);
        }

        private void LeftClicked()
        {
            NewUI.ChoosZonePanel.AllZoneEndlessList.MoveToPrevious();
        }

        private void RightClicked()
        {
            NewUI.ChoosZonePanel.AllZoneEndlessList.MoveToNext();
        }

        /// <summary>
        /// A zone picked in the list becomes the one the start button enters; the entry shows its
        /// number, name and state, and the list closes.
        /// </summary>
        public void OnZoneSelected(CharacterZoneInfo.ZoneInfoNode zone)
        {
            SelectedZone = zone;
            UITools.FillLabel(NewUI.ZoneNumber, zone.ZoneId);
            UITools.FillLabel(NewUI.ZoneName, zone.ZoneName);
            UITools.FillLabel(NewUI.ZoneState, ZoneStateText(zone.ZoneState));
            OnHClick();
        }

        /// <summary>The state shown with a zone: full, or under maintenance (invalid); open zones show none.</summary>
        public static string ZoneStateText(AS.EZoneState state)
        {
            if (state == AS.EZoneState.EZONE_STATE_FULL)
            {
                return StaticText.LoadString(StaticText.TextType.ST_ZoneFull);
            }
            if (state == AS.EZoneState.EZONE_STATE_INVALID)
            {
                return StaticText.LoadString(StaticText.TextType.ST_ZoneMainTain);
            }
            return string.Empty;
        }

        private void OnLanguageLeft()
        {
            NewUI.LanguageSel.OnLeftClick();
            ConfigData.Instance.SaveData();
        }

        private void OnLanguageRight()
        {
            NewUI.LanguageSel.OnRightClick();
            ConfigData.Instance.SaveData();
        }

        private void OnInfoClick()
        {
            foreach (LoginBhvr._InfoItem item in NewUI.InfoItems)
            {
                item.Show(true);
            }
        }

        private void HideNotify()
        {
            foreach (LoginBhvr._InfoItem item in NewUI.InfoItems)
            {
                item.Show(false);
            }
        }

        /// <summary>Closes the login screen's message box.</summary>
        private void OnNotifyClickCloseBtn()
        {
            UITools.SetActive(NewUI.MessageboxObj, false);
        }

        /// <summary>No zone is picked yet: shows the zone list so the player picks one.</summary>
        public void Do()
        {
            OnChoiceZoneClick();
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
