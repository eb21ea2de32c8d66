// Stand-in for the game server's hall jobs: energy bought with money, the mood line, questions to
// customer service and CDKeys exchanged for a mail; the tables these jobs read (a reward row of
// ItemAwardInfo, coins given as coins). Mail is in Server.Mail.cs, quests and sign-in in
// Server.Tasks.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The mood line the player set (SPlayerInfoBaseEx.mMoodMsg).</summary>
        public string MoodMsg = string.Empty;

        /// <summary>The questions sent to customer service, not yet answered.</summary>
        public List<string> Questions = new List<string>();

        /// <summary>Energy bought on EnergyBuyDay.</summary>
        public uint EnergyBuys;
        public DateTime EnergyBuyDay;

        /// <summary>The CDKeys this character exchanged.</summary>
        public HashSet<string> UsedKeys = new HashSet<string>();
    }

    public sealed partial class Server
    {
        /// <summary>
        /// The energy offer. No table the client reads gives the price, the energy given or the
        /// day's limit (Constant, char_vip and the shop tables have none), so the stand-in keeps
        /// its own offer here; the price is paid in coins (E_ECode_EnergyBuy_LessCoin).
        /// </summary>
        private const uint EnergyPrice = 100;
        private const uint EnergyAmount = 20;
        private const uint EnergyBuysPerDay = 2;

        private void RegisterHall()
        {
            On<PlayerEquipGroupAckPacket>(OnBuyEnergy);
            On<PlayerAvatarAckPacket>(OnMood);
            On<PlayerNameAckPacket>(OnQuestion);
            On<PlayerRankInfoAckPacket>(OnCDKey);
            Info(FillHall);
            RegisterMail();
            RegisterTasks();
        }

        /// <summary>The items of an ItemAwardInfo row ("ulid,count,x;..."); none for a missing row.</summary>
        private List<SUidCountNode> Award(uint rewardId)
        {
            List<SUidCountNode> items = new List<SUidCountNode>();
            Dictionary<string, string> row = Row("ItemAwardInfo", "NO", rewardId);
            if (row != null)
            {
                foreach (string item in row["ItemAwards"].Split(';'))
                {
                    string[] parts = item.Split(',');
                    if (parts.Length > 2)
                    {
                        items.Add(Item(parts[0], parts[1]));
                    }
                }
            }
            return items;
        }

        private static SUidCountNode Item(string ulid, string count)
        {
            SUidCountNode node = new SUidCountNode();
            node.mUid = uint.Parse(ulid);
            node.mCount = ushort.Parse(count);
            return node;
        }

        /// <summary>
        /// Gives an item: a coin item (ItemBase ItemType_Coin) adds to its coin family (and counts
        /// as coins collected), any other goes to the bag.
        /// </summary>
        private void GiveReward(Character character, SUidCountNode item)
        {
            Dictionary<string, string> row = Row("ItemBase", "id", item.mUid / 10);
            if (row != null && row["ItemType"] == "ItemType_Coin")
            {
                character.Coins[int.Parse(row["family"])] += item.mCount;
                CountEvent(character, EEventId.COLLECTCOIN, item.mCount);
                return;
            }
            GiveItem(character, item.mUid, item.mCount);
        }

        private void FillHall(Character character, PlayerFullInfoPacket info)
        {
            info.BaseInfoEx.mMoodMsg = character.MoodMsg;
            AddTagState(info, (ushort)EPlayerStateTag.E_PlayerStateTag_DayEnergyBuy, character.EnergyBuyDay == DateTime.Today ? character.EnergyBuys : 0);
            info.FeedBackInfo.mInfo = new List<SPlayerInfoFeedBackNode>();
            foreach (string question in character.Questions)
            {
                SPlayerInfoFeedBackNode node = new SPlayerInfoFeedBackNode();
                node.mQMessageInfo = question;
                node.mQLen = (ushort)question.Length;
                info.FeedBackInfo.mInfo.Add(node);
            }
            info.FeedBackInfo.mCount = (ushort)character.Questions.Count;
        }

        /// <summary>Adds a state tag to those other areas put in the info.</summary>
        private static void AddTagState(PlayerFullInfoPacket info, ushort tag, uint state)
        {
            List<SPlayerInfoTagStateNode> nodes = new List<SPlayerInfoTagStateNode>(info.TagStateInfo.mList ?? new SPlayerInfoTagStateNode[0]);
            SPlayerInfoTagStateNode node = new SPlayerInfoTagStateNode();
            node.mTag = tag;
            node.mState = state;
            nodes.Add(node);
            info.TagStateInfo.mList = nodes.ToArray();
            info.TagStateInfo.mCount = (ushort)nodes.Count;
        }

        /// <summary>
        /// Buys energy with coins, EnergyBuysPerDay times a day; answers each changed family.
        /// </summary>
        private void OnBuyEnergy(Connection connection, PlayerEquipGroupAckPacket packet)
        {
            Character character = connection.Character;
            if (packet.GroupId != (uint)ECoinFamily.E_CoinFamily_Energy)
            {
                Refuse(connection, EErrorCode.E_ECode_EnergyBuy_SysLimit);
                return;
            }
            if (character.EnergyBuyDay != DateTime.Today)
            {
                character.EnergyBuyDay = DateTime.Today;
                character.EnergyBuys = 0;
            }
            if (character.EnergyBuys >= EnergyBuysPerDay)
            {
                Refuse(connection, EErrorCode.E_ECode_EnergyBuy_DayMax);
                return;
            }
            if (character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] < EnergyPrice)
            {
                Refuse(connection, EErrorCode.E_ECode_EnergyBuy_LessCoin);
                return;
            }
            character.EnergyBuys++;
            character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] -= EnergyPrice;
            character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] += EnergyAmount;
            foreach (ECoinFamily family in new[] { ECoinFamily.E_CoinFamily_Coin, ECoinFamily.E_CoinFamily_Energy })
            {
                PlayerCoinPacket reply = new PlayerCoinPacket();
                reply.Kind = (ushort)family;
                reply.Amount = character.Coins[(int)family];
                connection.Send(PlayerCoinPacket.MessageId, reply);
            }
        }

        private void OnMood(Connection connection, PlayerAvatarAckPacket packet)
        {
            connection.Character.MoodMsg = packet.Avatar ?? string.Empty;
            PlayerTitlePacket reply = new PlayerTitlePacket();
            reply.Title = connection.Character.MoodMsg;
            connection.Send(PlayerTitlePacket.MessageId, reply);
        }

        /// <summary>
        /// Keeps a question for customer service; refused while an earlier one waits for its answer.
        /// </summary>
        private void OnQuestion(Connection connection, PlayerNameAckPacket packet)
        {
            if (connection.Character.Questions.Count > 0)
            {
                Refuse(connection, EErrorCode.E_ECode_FeedBack_HaveUnAns);
                return;
            }
            connection.Character.Questions.Add(packet.Name);
            connection.Send(PlayerDetailPacket.MessageId, new PlayerDetailPacket());
        }

        /// <summary>
        /// Exchanges a key of the CDKey table (Key, RewardInfoId) for a mail with its gift; an
        /// unknown key, or one this character used, is refused.
        /// </summary>
        private void OnCDKey(Connection connection, PlayerRankInfoAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> row = Table("CDKey").FirstOrDefault(r => r["Key"] == packet.Name);
            if (row == null)
            {
                Refuse(connection, EErrorCode.E_ECode_CDKey_SysLimit);
                return;
            }
            if (!character.UsedKeys.Add(packet.Name))
            {
                Refuse(connection, EErrorCode.E_ECode_CDKey_Old);
                return;
            }
            List<SUidCountNode> gift = Award(uint.Parse(row["RewardInfoId"]));
            SendMail(character, EMailType.E_MailType_Person, (byte)EMailMode.E_MailMode_CDKey, "CDKey_" + packet.Name, gift);
            SendPlayerInfo(connection);
            PlayerRankInfoPacket reply = new PlayerRankInfoPacket();
            reply.Count = (ushort)gift.Count;
            connection.Send(PlayerRankInfoPacket.MessageId, reply);
        }
    }
}
