/*
 * Handles the first login stage for channels routed to CommonSDK1st. The constructor labels the
 * channel button and subscribes to its click. ShowUI shows the most recent saved account and keeps
 * it in mAccount. Do uses mAccount to choose between guest login, account panel 0 and the SDK
 * path. Only the first entry returned by ReadAccountFromFile is considered.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class LoginActionCommonSDK1st : LoginAction
    {
        /// <summary>
        /// Null when no account is saved or the first saved one is invalid; Do opens panel 0 in
        /// that case.
        /// </summary>
        private UserAccount mAccount;

        public LoginActionCommonSDK1st(LoginWindow window) : base(window)
        {
            UITools.FillLabel(win.NewUI.AccountDetail1Channel1Guest.ChannelBtnName, ASLoginName.GetASLoginName());
            win.NewUI.AccountDetail1Channel1Guest.eventChannelBtnClick += OnChannnelBtnClick;
        }

        public override void ShowUI()
        {
            UITools.SetActive(win.NewUI.AccountEntryObj, true);
            UITools.SetActive(win.NewUI.StartBtnObj, true);

            // The file is reread each time the UI is shown, so mAccount reflects the saved list at
            // that moment.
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
                        UITools.FillLabel(win.NewUI.AccountNameText, ASLoginName.GetASAccountName(account.ASType));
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

            // With no remembered account, panel 0 opens; a guest logs in through the window; a
            // non-guest first needs CheckPhone to pass, and if it fails nothing happens.
            if (mAccount == null)
            {
                UITools.SetActive(win.NewUI.AccountDetailObjs[0], true);
            }
            else if (mAccount.IsGuest)
            {
                win.Do(mAccount);
            }
            else
            {
				if(AndroidHelper.CheckPhonePermission.CheckPhone())
                {
                    // One channel type, tested here, opens panel 0 instead of invoking
                    // OnSDKSpecialTwice.
                    if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Vanke)
                    {
                        UITools.SetActive(win.NewUI.AccountDetailObjs[0], true);
                     }
                     else
                     {
                        OnSDKSpecialTwice.GetInstance().Invoke();
                     }
                    
                }
            }
        }

        private void OnChannnelBtnClick()
        {
            // Shows panel 1 and then asks the SDK caller to log in again.
            UITools.SetActive(win.NewUI.AccountDetailObjs[1], true);
            CommonSDKCaller.Relogin();
        }

        public override void OnAccountClick()
        {
            UITools.SetActive(win.NewUI.AccountDetailObjs[2], true);
        }
    }
}
