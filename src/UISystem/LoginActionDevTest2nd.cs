/*
 * Handles the zone-selection stage for the developer and test group without an SDK. Do goes
 * through ConfirmZone. GameFlow events registered in the constructor map a return to login onto
 * quitting the game, and bind events onto showing or hiding the trial bind view. ShowUI labels
 * win.currentAccount, which must not be null. OnAccountClick repeats the first stage's panel 2
 * handling. The finalizer removes the GameFlow handlers.
 */
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class LoginActionDevTest2nd : LoginAction
    {
        public LoginActionDevTest2nd(LoginWindow window) : base(window)
        {
            GameFlow.GetInstance().Register<LocalGame.Event.OnQuitToLogin>(OnQuitToLogin);
            GameFlow.GetInstance().Register<LocalGame.Event.OnBindRequest>(OnBindRequest);
            GameFlow.GetInstance().Register<LocalGame.Event.OnBindSucceed>(OnBindSucceed);
            GameFlow.GetInstance().Register<LocalGame.Event.OnShowUserCenter>(OnShowUserCenter);

            // Turns on exit in the game hall, as the SDK zone stage does.
            BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().enableExitGame = true;
        }

        /// <summary>
        /// Removes the same four handlers that the constructor registers.
        /// </summary>
        ~LoginActionDevTest2nd()
        {
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnQuitToLogin>(OnQuitToLogin);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnBindRequest>(OnBindRequest);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnBindSucceed>(OnBindSucceed);
            GameFlow.GetInstance().Unregister<LocalGame.Event.OnShowUserCenter>(OnShowUserCenter);
        }

        public override void ShowUI()
        {
            UITools.SetActive(win.NewUI.ZoneEntryObj, true);
            UserAccount account = win.currentAccount;
            if (account.IsValid)
            {
                if (account.IsGuest)
                {
                    UITools.FillLabel(win.NewUI.AccountNameText, StaticText.LoadString(StaticText.TextType.AccoutGuestLastLogOn));
                }
                else
                {
                    UITools.FillLabel(win.NewUI.AccountNameText, account.UserName);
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

            if (win.currentAccount == null)
            {
                win.NewUI.AccountDetailObjs[2].SendMessage("OnPopulateView", 2006, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                win.NewUI.AccountDetailObjs[2].SendMessage("OnPopulateView", 2005, SendMessageOptions.DontRequireReceiver);
            }
        }

        private void OnQuitToLogin()
        {
            // Returning to login quits the game, since there is no SDK logout here.
            GameFlow.GameQuit();
        }

        private void OnBindRequest()
        {
            // The trial bind view is shown on a bind request and hidden again when OnBindSucceed
            // arrives.
            BehaviourLocator<TrialBindView, TrialBindBhvr>.GetInstance().ShowUI();
        }

        private void OnBindSucceed()
        {
            BehaviourLocator<TrialBindView, TrialBindBhvr>.GetInstance().HideUI();
        }

        private void OnShowUserCenter()
        {
        }
    }
}
