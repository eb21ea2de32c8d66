/*
 * Shows the character's mails and lets the player take every reward at once. Opening sets
 * isMailOpen, fills the list and, if any mail is unread, sends one read request. Closing clears
 * isMailOpen, so Refresh does nothing while the window is shut. Refresh rebuilds the whole list
 * each time it runs.
 */
using CSVData;
using UISystem;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class MailboxWindow : BehaviourLocator<MailboxWindow, UISystem.Mailbhvr>
    {
        public bool isMailOpen = false;
        public float mailTimer;
        public bool isMailRead;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().MailList.Init();
            GetBhvr().RegisterMessage(Mailbhvr.GroupKey.OnHideBtn, CloseWindow);
            GetBhvr().RegisterMessage(Mailbhvr.GroupKey.OnGetAll, OnGetAll);
        }

        /// <summary>
        /// Opens the mailbox; the mails are marked read once it shows unread ones.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // Must be set before Refresh, which returns at once while this is false.
            isMailOpen = true;
            isMailRead = false;
            // Records Time.time at the moment of opening.
            mailTimer = Time.time;
            Refresh();
            CharacterMailData mails = GameContext<CharacterMailData>.instance;
            // isMailRead records that this opening sent the read request; with no unread mail
            // nothing is sent.
            if (mails.UnreadCount > 0)
            {
                isMailRead = true;
                ChatRequester.ReadMail();
            }
        }

        public override void CloseWindow()
        {
            isMailOpen = false;
            base.CloseWindow();
        }

        /// <summary>
        /// Lists the mails, newest first, or shows that there are none.
        /// </summary>
        public void Refresh()
        {
            Mailbhvr bhvr = GetBhvr();
            if (!isMailOpen || bhvr == null)
            {
                return;
            }
            List<CharacterMailData.MailData> mails = GameContext<CharacterMailData>.instance.GetMails();
            // Old rows are removed before new ones are added, so repeated calls never duplicate
            // rows; each row is keyed by its MailId.
            bhvr.MailList.RemoveAll();
            foreach (CharacterMailData.MailData mail in mails)
            {
                MailWinItem item = bhvr.MailList.AddItemAndActive((long)mail.MailId) as MailWinItem;
                item.SetData(mail);
            }
            // The grid is repositioned after all rows are added, so the new rows are laid out.
            bhvr.MailGrid.Reposition();
            UITools.SetActive(bhvr.NoMailObj, mails.Count == 0);
            UITools.SetActive(bhvr.ListObj, mails.Count > 0);
        }

        /// <summary>
        /// Takes the rewards of every mail that still has some; nothing is sent when none has.
        /// </summary>
        private void OnGetAll()
        {
            List<ulong> mailIds = new List<ulong>();
            foreach (CharacterMailData.MailData mail in GameContext<CharacterMailData>.instance.GetMails())
            {
                if (mail.HasRewardToTake())
                {
                    mailIds.Add(mail.MailId);
                }
            }
            if (mailIds.Count > 0)
            {
                ChatRequester.ReceiveAllMail(mailIds);
            }
        }
    }
}
