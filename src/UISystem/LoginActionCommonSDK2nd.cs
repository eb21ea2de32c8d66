/*
 * Drives the zone-selection stage for SDK channels. Do goes through ConfirmZone, while SDK
 * listener events and GameFlow events handle login, binding and logout. A successful login
 * callback forwards the SDK user id and code to win.Do. A successful bind callback stores the
 * account system type in mBindASType and sends ReqBind. The later OnBindSucceed event uses that
 * stored type to mark the saved guest account as bound. Handlers are added in the constructor and
 * removed in the finalizer.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class LoginActionCommonSDK2nd : LoginAction
    {
        /// <summary>
        /// Set by OnBindCallback and read by OnBindSucceed; if a bind success arrives with no
        /// earlier successful bind callback, it still holds the enum's default value.
        /// </summary>
        private EAccountSystemType mBindASType;
        public LoginActionCommonSDK2nd(LoginWindow window) : base(window)
        {
            CommonSDKListener.eventLoginCallback += OnLoginCallback;
            CommonSDKListener.eventBindCallback += OnBindCallback;
            CommonSDKListener.eventLogoutCallback += LogOutCallBack;

            GameFlow.GetInstance().Register<LocalGame.Event.OnQuitToLogin>(OnQuitToLogin);
            GameFlow.GetInstance().Register<LocalGame.Event.OnBindRequest>(OnBindRequest);
            GameFlow.GetInstance().Register<LocalGame.Event.OnBindSucceed>(OnBindSucceed);
            GameFlow.GetInstance().Register<LocalGame.Event.OnShowUserCenter>(OnShowUserCenter);

            // Turns on the exit-game option in the game hall for this stage.
            BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().enableExitGame = true;
        }

        ~LoginActionCommonSDK2nd()
        {
            CommonSDKListener.eventLoginCallback -= OnLoginCallback;
            CommonSDKListener.eventBindCallback -= OnBindCallback;
            CommonSDKListener.eventLogoutCallback -= LogOutCallBack;

            GameFlow.GetInstance().Unregister<LocalGame.Event.OnQuitToLogin>(OnQuitToLogin);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnBindRequest>(OnBindRequest);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnBindSucceed>(OnBindSucceed);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnShowUserCenter>(OnShowUserCenter);
        }

        public override void ShowUI()
        {
            UITools.SetActive(win.NewUI.ZoneEntryObj, true);
            // Requires win.currentAccount to be set, because IsValid is read without a null check.
            UserAccount account = win.currentAccount;
            if (account.IsValid)
            {
                if (account.IsGuest)
                {
                    UITools.FillLabel(win.NewUI.AccountNameText, StaticText.LoadString(StaticText.TextType.AccoutGuestLastLogOn));
                }
                else
                {
                    UITools.FillLabel(win.NewUI.AccountNameText, ASLoginName.GetASAccountName(account.ASType));
                }
            }
            else
            {
                UITools.FillLabel(win.NewUI.AccountNameText, StaticText.LoadString(StaticText.TextType.AccoutNoneLastLogOn));
            }
        }

        public override void Do()
        {
            ConfirmZone();
        }

        public override void OnAccountClick()
        {
           UITools.SetActive(win.NewUI.AccountDetailObjs[2], true);
        }

        private void OnLoginCallback(EAccountSystemType asType, CommonSDKListener.LoginCallbackState state, string uId, string loginCode)
        {
            // Any state other than Success is ignored, so the window is left as it was.
            if (state != CommonSDKListener.LoginCallbackState.Success)
            {
                return;
            }

            win.Do(asType, uId, loginCode);
        }

        private void OnBindCallback(EAccountSystemType asType, CommonSDKListener.LoginCallbackState state, string uId, string loginCode)
        {
            if (state != CommonSDKListener.LoginCallbackState.Success)
            {
                return;
            }

            mBindASType = asType;
            ChatRequester.ReqBind(asType, uId, loginCode);
        }

        /// <summary>
        /// An SDK logout quits the game through GameFlow.
        /// </summary>
        private void LogOutCallBack()
        {
            GameFlow.GameQuit();
        }

        /// <summary>
        /// Returning to login asks the SDK to log out instead of quitting directly.
        /// </summary>
        private void OnQuitToLogin()
        {
            CommonSDKCaller.Logout();
        }

        private void OnBindRequest()
        {
            CommonSDKCaller.Bind();
        }

        private void OnBindSucceed()
        {
            // Finds the first guest in the saved list and binds it to mBindASType with an empty id
            // and code. The list is then sorted newest first and saved, which keeps the order the
            // first stage relies on when it reads entry 0. If no guest is saved, nothing is
            // written and no message is shown.
            UserAccount account = null;
            List<UserAccount> accounts = LocalFileUtil.ReadAccountFromFile();
            foreach (UserAccount u in accounts)
            {
                if (u.IsGuest == true)
                {
                    account = u;
                    break;
                }
            }

            if (account != null)
            {
                account.Bind(mBindASType, string.Empty, string.Empty);
                // Comparing y to x gives descending order: timestamps 3, 7, 5 become 7, 5, 3.
                accounts.Sort((x, y) =>
                    {
                        return y.Timestamp.CompareTo(x.Timestamp);
                    }
                );
                LocalFileUtil.WriteAccountsToFile(accounts);

                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.BindSuccess));
                // Re-enables the user center button once the bind is recorded.
                BehaviourLocator<UISystemView, UISystemBhvr>.GetInstance().NewUI.UsersCenterBtn.isEnabled = true;
            }
        }

        private void OnShowUserCenter()
        {

        }
    }
}
