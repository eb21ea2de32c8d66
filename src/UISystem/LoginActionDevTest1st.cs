/*
 * Handles the first login stage for the developer and test channel group. ShowUI loads the first
 * saved account into mAccount and labels it with the user name or the guest text. Do logs that
 * account in through the window, or opens account panel 0 when there is none. OnAccountClick opens
 * panel 2 and uses SendMessage to tell it which of two view codes to populate.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class LoginActionDevTest1st : LoginAction
    {
        /// <summary>
        /// Null when no account is saved or the first saved one is invalid.
        /// </summary>
        private UserAccount mAccount;

        public LoginActionDevTest1st(LoginWindow window) : base(window)
        {

        }

        public override void ShowUI()
        {
            UITools.SetActive(win.NewUI.AccountEntryObj, true);
            UITools.SetActive(win.NewUI.StartBtnObj, true);

            List<UserAccount> accounts = LocalFileUtil.ReadAccountFromFile();
            if (accounts.Count == 0)
            {
                mAccount = null;
                UITools.FillLabel(win.NewUI.AccountNameText, StaticText.LoadString(StaticText.TextType.AccoutNoneLastLogOn));
            }
            else
            {
                UserAccount account = accounts[0];
                if (account.IsValid)
                {
                    mAccount = account;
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
                    mAccount = null;
                    UITools.FillLabel(win.NewUI.AccountNameText, StaticText.LoadString(StaticText.TextType.AccoutNoneLastLogOn));
                }
            }
        }

        public override void Do()
        {
            if (!CheckMemery())
            {
                return;
            }

            // Unlike the SDK first stage, any remembered account, guest or not, goes straight to
            // win.Do.
            if (mAccount != null)
            {
                win.Do(mAccount);
            }
            else
            {
                UITools.SetActive(win.NewUI.AccountDetailObjs[0], true);
                // DontRequireReceiver keeps SendMessage from logging an error when no component on
                // the panel has OnPopulateView.
                win.NewUI.AccountDetailObjs[0].SendMessage("OnPopulateView", 2006, SendMessageOptions.DontRequireReceiver);
            }
        }

        public override void OnAccountClick()
        {
           UITools.SetActive(win.NewUI.AccountDetailObjs[2], true);

            // Code 2006 is sent when there is no current account, and 2005 otherwise.
            if (win.currentAccount == null)
            {
                win.NewUI.AccountDetailObjs[2].SendMessage("OnPopulateView", 2006, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                win.NewUI.AccountDetailObjs[2].SendMessage("OnPopulateView", 2005, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
