using System;
using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// Holds the mail of the character; the character data hub keeps one.
    /// </summary>
    public sealed class CharacterMailData : ObClassBase
    {
        /// <summary>
        /// One mail as the mail window shows it: title, text, time, the rewards by item id and
        /// whether they were taken.
        /// </summary>
        public class MailData
        {
            /// <summary>
            /// RewardState once the rewards were taken.
            /// </summary>
            public const byte Gotted = 1;

            /// <summary>
            /// MailType of a mail sent to every player (a system mail), which nobody can delete.
            /// </summary>
            public const byte PublicMail = (byte)EMailType.E_MailType_System;

            /// <summary>
            /// One reward: how many of the item, and at which level.
            /// </summary>
            public class Reward
            {
                public int Count;
                public uint ItemCurLevelIndex;
            }

            public ulong MailId;
            public byte MailType;
            public string Title;
            public string Content;
            public DateTime BeginTimeUtc;
            public byte RewardState;
            public Dictionary<uint, Reward> Rewards = new Dictionary<uint, Reward>();

            public bool IsPublicMail()
            {
                return MailType == PublicMail;
            }

            /// <summary>
            /// Whether the mail has rewards not yet taken.
            /// </summary>
            public bool HasRewardToTake()
            {
                return Rewards.Count > 0 && RewardState != Gotted;
            }
        }

        private Dictionary<ulong, MailData> mMails = new Dictionary<ulong, MailData>();

        /// <summary>
        /// The friends' short messages (help asked, energy given, help coins to take back), kept
        /// apart from the mails the mailbox lists.
        /// </summary>
        private Dictionary<ulong, BaseData.MessageHelpOrEnergy> mMessages = new Dictionary<ulong, BaseData.MessageHelpOrEnergy>();

        /// <summary>
        /// How many mails the server counts as not yet read.
        /// </summary>
        public int UnreadCount;

        private static bool sRepliesRegistered;

        /// <summary>
        /// Registers, once for all characters, the replies that carry and change the mails.
        /// </summary>
        public CharacterMailData()
        {
            if (!sRepliesRegistered)
            {
                sRepliesRegistered = true;
                NetworkDispatcher.GetInstance().Register<PlayerFullInfoPacket>(p => Mine(m => m.UpdateData(p.MailInfo)));
                NetworkDispatcher.GetInstance().Register<PlayerMailPacket>(p => Mine(m => m.OnMailOperate(p)));
                NetworkDispatcher.GetInstance().Register<PlayerMailReadPacket>(p => Mine(m => m.UnreadCount = p.Count));
                NetworkDispatcher.GetInstance().Register<PlayerMailUlidPacket>(p => Mine(m => m.OnReceiveAll(p)));
            }
        }

        private static void Mine(Action<CharacterMailData> action)
        {
            CharacterMailData mails = GameContext<CharacterMailData>.instance;
            if (mails != null)
            {
                action(mails);
                MailboxWindow.GetInstance().Refresh();
                MessageWindow.GetInstance().Refresh();
                GameHallWindow.GetInstance().Refresh();
            }
        }

        /// <summary>
        /// The mails, newest first.
        /// </summary>
        public List<MailData> GetMails()
        {
            List<MailData> list = new List<MailData>(mMails.Values);
            list.Sort((a, b) => b.BeginTimeUtc.CompareTo(a.BeginTimeUtc));
            return list;
        }

        /// <summary>
        /// The friends' messages: those that return help coins (E_MailMode_CoinBackHelp), or the
        /// others.
        /// </summary>
        public List<BaseData.MessageHelpOrEnergy> GetMessages(bool coinBack)
        {
            List<BaseData.MessageHelpOrEnergy> list = new List<BaseData.MessageHelpOrEnergy>();
            foreach (BaseData.MessageHelpOrEnergy message in mMessages.Values)
            {
                if ((message.HelpType == (int)EMailMode.E_MailMode_CoinBackHelp) == coinBack)
                {
                    list.Add(message);
                }
            }
            return list;
        }

        /// <summary>
        /// Takes the mail list the player info carries: mMailinfo is "title_text", mState an
        /// EMailState, items the rewards. A friend's mail (E_MailType_Friend) is a message instead:
        /// mModeId its kind, mMailinfo the sender's cid, its first item's count the coins.
        /// </summary>
        public void UpdateData(SPlayerInfoMail info)
        {
            if (info.mInfo == null)
            {
                return;
            }
            mMails.Clear();
            mMessages.Clear();
            UnreadCount = 0;
            foreach (SPlayerInfoMailNode node in info.mInfo)
            {
                if (node.mMailType == (byte)EMailType.E_MailType_Friend)
                {
                    BaseData.MessageHelpOrEnergy message = new BaseData.MessageHelpOrEnergy();
                    message.MailId = node.mMailId;
                    message.MessageType = node.mMailType;
                    message.HelpType = node.mModeId;
                    uint.TryParse(node.mMailinfo, out message.Cid);
                    message.mCoin = node.items != null && node.items.Length > 0 ? node.items[0].mCount : 0u;
                    message.mTime = node.mBeginTime;
                    mMessages[message.MailId] = message;
                    continue;
                }
                MailData mail = new MailData();
                mail.MailId = node.mMailId;
                mail.MailType = node.mMailType;
                string text = node.mMailinfo ?? string.Empty;
                int split = text.IndexOf('_');
                mail.Title = split < 0 ? text : text.Substring(0, split);
                mail.Content = split < 0 ? text : text.Substring(split + 1);
                mail.BeginTimeUtc = DateTimeUtil.UnixTime2UTCTime(node.mBeginTime);
                mail.RewardState = node.mState == (byte)EMailState.E_MailState_Gain ? MailData.Gotted : (byte)0;
                if (node.items != null)
                {
                    foreach (SUidCountNode item in node.items)
                    {
                        MailData.Reward reward = new MailData.Reward();
                        reward.Count = item.mCount;
                        mail.Rewards[item.mUid] = reward;
                    }
                }
                if (node.mState == (byte)EMailState.E_MailState_UnRead)
                {
                    UnreadCount++;
                }
                mMails[mail.MailId] = mail;
            }
        }

        /// <summary>
        /// One mail operation done: Flags 0 took its rewards, 1 deleted it, 2 and 3 took a
        /// message's coins, which ends the message.
        /// </summary>
        public void OnMailOperate(PlayerMailPacket packet)
        {
            if (packet.Flags >= 2)
            {
                mMessages.Remove(packet.MailId);
                return;
            }
            MailData mail;
            if (!mMails.TryGetValue(packet.MailId, out mail))
            {
                return;
            }
            if (packet.Flags == 0)
            {
                mail.RewardState = MailData.Gotted;
            }
            else if (packet.Flags == 1)
            {
                mMails.Remove(packet.MailId);
            }
        }

        /// <summary>
        /// The rewards of several mails were taken: each node of MailList is one of those mails.
        /// </summary>
        public void OnReceiveAll(PlayerMailUlidPacket packet)
        {
            if (packet.MailList == null)
            {
                return;
            }
            foreach (SPlayerMailUlidNode node in packet.MailList)
            {
                MailData mail;
                if (mMails.TryGetValue(node.mMailId, out mail))
                {
                    mail.RewardState = MailData.Gotted;
                }
            }
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_GetAllMailReward));
        }
    }
}
