// Stand-in for the game server's mailbox: the mails the game sent a character (a CDKey's gift),
// sent in the player info's mail section; reading, taking attachments into the bag, deleting.
using System;
using System.Collections.Generic;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The mails: mMailinfo "title_text", mState an EMailState, items the attachments.</summary>
        public List<SPlayerInfoMailNode> Mails = new List<SPlayerInfoMailNode>();
    }

    public sealed partial class Server
    {
        private ulong mLastMailId;

        private void RegisterMail()
        {
            On<PlayerMailAckPacket>(OnMail);
            On<PlayerUlidAckPacket>(OnTakeAllMail);
            On<PlayerMailReadAckPacket>(OnReadMail);
            Info((character, info) =>
            {
                info.MailInfo.mInfo = new List<SPlayerInfoMailNode>(character.Mails);
                info.MailInfo.mCount = (ushort)character.Mails.Count;
            });
        }

        /// <summary>Puts a new unread mail in the character's mailbox: a personal mail of an EMailMode, or a friend message of its kind.</summary>
        private void SendMail(Character character, EMailType type, byte mode, string text, List<SUidCountNode> items)
        {
            SPlayerInfoMailNode mail = new SPlayerInfoMailNode();
            mail.mMailId = ++mLastMailId;
            mail.mMailType = (byte)type;
            mail.mModeId = mode;
            mail.mState = (byte)EMailState.E_MailState_UnRead;
            mail.mBeginTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            mail.mMailinfo = text;
            mail.mMsgLen = (ushort)text.Length;
            mail.items = items.ToArray();
            mail.mItemCount = (byte)items.Count;
            character.Mails.Add(mail);
        }

        /// <summary>Takes a mail's attachments into the bag; false when it has none left to take.</summary>
        private bool TakeMail(Character character, int index)
        {
            SPlayerInfoMailNode mail = character.Mails[index];
            if (mail.items == null || mail.items.Length == 0 || mail.mState == (byte)EMailState.E_MailState_Gain)
            {
                return false;
            }
            foreach (SUidCountNode item in mail.items)
            {
                if (IsEnergyGift(mail))
                {
                    character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] += item.mCount;
                    character.EnergyGot++;
                    continue;
                }
                GiveReward(character, item);
            }
            mail.mState = (byte)EMailState.E_MailState_Gain;
            character.Mails[index] = mail;
            return true;
        }

        /// <summary>
        /// Flags 0 takes the attachments, 1 deletes the mail (not a system mail), 2 and 3 take a
        /// friend message's coins, or a gift's energy up to the day's MAX_COUNT_OF_GET_ENERGY, which ends the message.
        /// </summary>
        private void OnMail(Connection connection, PlayerMailAckPacket packet)
        {
            Character character = connection.Character;
            int index = character.Mails.FindIndex(m => m.mMailId == packet.MailId);
            if (index < 0)
            {
                Refuse(connection, EErrorCode.E_ECode_Mail_NotExist);
                return;
            }
            SPlayerInfoMailNode mail = character.Mails[index];
            if (packet.Flags == 1 && mail.mMailType == (byte)EMailType.E_MailType_System)
            {
                Refuse(connection, EErrorCode.E_ECode_Mail_SysLimit);
                return;
            }
            if (packet.Flags != 1 && IsEnergyGift(mail) && EnergyGotToday(character) >= ConstData.MAX_COUNT_OF_GET_ENERGY)
            {
                Refuse(connection, EErrorCode.E_ECode_FriendGetEnergy_MaxNum);
                return;
            }
            if (packet.Flags != 1 && !TakeMail(character, index))
            {
                Refuse(connection, mail.mState == (byte)EMailState.E_MailState_Gain ? EErrorCode.E_ECode_Mail_GotReward : EErrorCode.E_ECode_Mail_NoReward);
                return;
            }
            if (packet.Flags != 0)
            {
                character.Mails.RemoveAt(index);
            }
            SendPlayerInfo(connection);
            PlayerMailPacket reply = new PlayerMailPacket();
            reply.MailId = packet.MailId;
            reply.Flags = packet.Flags;
            connection.Send(PlayerMailPacket.MessageId, reply);
        }

        /// <summary>Takes the attachments of the mails listed; refused when none had any to take.</summary>
        private void OnTakeAllMail(Connection connection, PlayerUlidAckPacket packet)
        {
            Character character = connection.Character;
            List<SPlayerMailUlidNode> taken = new List<SPlayerMailUlidNode>();
            foreach (ulong id in packet.UlidList ?? new ulong[0])
            {
                int index = character.Mails.FindIndex(m => m.mMailId == id);
                if (index >= 0 && TakeMail(character, index))
                {
                    SPlayerMailUlidNode node = new SPlayerMailUlidNode();
                    node.mMailId = id;
                    node.mList = Array.ConvertAll(character.Mails[index].items, item => new SPlayerUlidNode { mUlid = item.mUid, mCount = item.mCount });
                    node.mCount = (ushort)node.mList.Length;
                    taken.Add(node);
                }
            }
            if (taken.Count == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_Mail_NoReward);
                return;
            }
            SendPlayerInfo(connection);
            PlayerMailUlidPacket reply = new PlayerMailUlidPacket();
            reply.MailList = taken.ToArray();
            reply.Count = (byte)taken.Count;
            connection.Send(PlayerMailUlidPacket.MessageId, reply);
        }

        /// <summary>Marks every unread mail read; answers with the unread count left.</summary>
        private void OnReadMail(Connection connection, PlayerMailReadAckPacket packet)
        {
            Character character = connection.Character;
            for (int i = 0; i < character.Mails.Count; i++)
            {
                SPlayerInfoMailNode mail = character.Mails[i];
                if (mail.mState == (byte)EMailState.E_MailState_UnRead)
                {
                    mail.mState = (byte)EMailState.E_MailState_Read;
                    character.Mails[i] = mail;
                }
            }
            PlayerMailReadPacket reply = new PlayerMailReadPacket();
            reply.Flags = packet.Flags;
            reply.Count = (ushort)character.Mails.FindAll(m => m.mState == (byte)EMailState.E_MailState_UnRead).Count;
            connection.Send(PlayerMailReadPacket.MessageId, reply);
        }
    }
}
