// Stand-in for the game server's shop: buying a shop row (ItemBiz) for coins, with its day and VIP
// limits and the treasure box's draw (ItemPack), and the day's purchase counts in the player info.
using System;
using System.Collections.Generic;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The purchase counts of each shop row bought (mBizId, mBuyNumToday, mBuyAll, mBuyLast).</summary>
        public Dictionary<uint, SPlayerInfoBizStateNode> BizStates = new Dictionary<uint, SPlayerInfoBizStateNode>();

        /// <summary>The VIP level; nothing raises it here (recharge, its source, never pays).</summary>
        public byte VipLevel;
    }

    public sealed partial class Server
    {
        private static readonly Random mDraws = new Random();

        private void RegisterShop()
        {
            On<PlayerBizAckPacket>(OnBuy);
            Info(FillBizStates);
        }

        private static void FillBizStates(Character character, PlayerFullInfoPacket info)
        {
            info.BizStateInfo = new SPlayerInfoBizState();
            info.BizStateInfo.mList = new List<SPlayerInfoBizStateNode>(character.BizStates.Values).ToArray();
            info.BizStateInfo.mCount = (ushort)info.BizStateInfo.mList.Length;
        }

        /// <summary>The refusal for a price short in a coin family.</summary>
        private static EErrorCode ShortOf(ECoinFamily family)
        {
            switch (family)
            {
                case ECoinFamily.E_CoinFamily_Coin: return EErrorCode.E_ECode_ShopBuy_LessCoin;
                case ECoinFamily.E_CoinFamily_Ticket: return EErrorCode.E_ECode_ShopBuy_LessTicket;
                case ECoinFamily.E_CoinFamily_PCard: return EErrorCode.E_ECode_ShopBuy_LessPCard;
                default: return EErrorCode.E_ECode_ShopBuy_LessMoney;
            }
        }

        /// <summary>
        /// Buys State times the shop row Time (ItemBiz): refused over the row's VIP level or its
        /// day's count, or short of Cost × count in its CostType; else the coins go, the row's
        /// items come (a treasure box's are drawn from its ItemPack), the counts rise and the player
        /// info is sent again before the answer (PlayerBizPacket: Time the row, Kind the code).
        /// </summary>
        private void OnBuy(Connection connection, PlayerBizAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> row = Row("ItemBiz", "BizId", packet.Time);
            SPlayerInfoBizStateNode state;
            character.BizStates.TryGetValue(packet.Time, out state);
            uint today = (uint)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);
            uint boughtToday = state.mBuyLast / 86400 == today ? state.mBuyNumToday : 0u;
            ECoinFamily costType = (ECoinFamily)Number(row, "CostType");
            uint price = Number(row, "Cost") * packet.State;
            EErrorCode code = EErrorCode.E_ECode_Succeed;
            if (row == null || packet.State == 0)
            {
                code = EErrorCode.E_ECode_ShopBuy_IndexNull;
            }
            else if (character.VipLevel < Number(row, "VipLimit"))
            {
                code = EErrorCode.E_ECode_ShopBuy_LimitVip;
            }
            else if (Number(row, "MaxBuyNumPerDay") > 0 && boughtToday + packet.State > Number(row, "MaxBuyNumPerDay"))
            {
                code = EErrorCode.E_ECode_ShopBuy_LimitDay;
            }
            else if (character.Coins[(int)costType] < price)
            {
                code = ShortOf(costType);
            }
            PlayerBizPacket reply = new PlayerBizPacket();
            reply.Time = packet.Time;
            reply.Kind = (ushort)code;
            if (code != EErrorCode.E_ECode_Succeed)
            {
                connection.Send(PlayerBizPacket.MessageId, reply);
                return;
            }
            character.Coins[(int)costType] -= price;
            List<SPlayerUlidNode> drawn = new List<SPlayerUlidNode>();
            if (Number(row, "ItemBizType") == (uint)EItemBizType.E_ItemBiz_TreasureBoxShop)
            {
                drawn = Draw(character, row["Item"], packet.State);
            }
            else
            {
                GiveShopItems(character, row["Item"], packet.State);
            }
            state.mBizId = packet.Time;
            state.mBuyNumToday = (ushort)(boughtToday + packet.State);
            state.mBuyAll += packet.State;
            state.mBuyLast = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            character.BizStates[packet.Time] = state;
            SendPlayerInfo(connection);
            connection.Send(PlayerBizPacket.MessageId, reply);
            if (drawn.Count > 0)
            {
                PlayerEquipGroupPacket draw = new PlayerEquipGroupPacket();
                draw.GroupId = packet.Time;
                draw.Count = (ushort)drawn.Count;
                draw.UlidList = drawn.ToArray();
                connection.Send(PlayerEquipGroupPacket.MessageId, draw);
            }
        }

        /// <summary>
        /// Gives a shop row's items as the client's ItemBizTemplate reads the Item cell: with two
        /// entries the second gives the count of the first; else the first and each extra.
        /// </summary>
        private void GiveShopItems(Character character, string item, uint times)
        {
            string[] entries = item.Split(';');
            if (entries.Length == 2)
            {
                string[] second = entries[1].Split(':');
                GiveList(character, entries[0] + ":" + (second.Length > 1 ? second[1] : "1"), times);
            }
            else
            {
                GiveList(character, item, times);
            }
        }

        /// <summary>
        /// Draws one item a box bought from the pack (ItemPack) the row names and from the packs of
        /// its gift group, each entry alike; each drawn item is given.
        /// </summary>
        private List<SPlayerUlidNode> Draw(Character character, string item, uint times)
        {
            Dictionary<string, string> box = Row("ItemPack", "id", uint.Parse(item.Split(';')[0].Split('_')[0]));
            List<SPlayerUlidNode> prizes = new List<SPlayerUlidNode>();
            foreach (Dictionary<string, string> pack in Table("ItemPack").FindAll(row => row == box || box != null && row["GiftGroupId"] == box["GiftGroupId"]))
            {
                foreach (string slot in new[] { "1", "5", "9" })
                {
                    if (Number(pack, "ItemULid" + slot) != 0)
                    {
                        SPlayerUlidNode prize = new SPlayerUlidNode();
                        prize.mUlid = Number(pack, "ItemULid" + slot);
                        prize.mCount = (ushort)Number(pack, "Count" + slot);
                        prizes.Add(prize);
                    }
                }
            }
            List<SPlayerUlidNode> drawn = new List<SPlayerUlidNode>();
            for (int i = 0; i < times && prizes.Count > 0; i++)
            {
                SPlayerUlidNode prize = prizes[mDraws.Next(prizes.Count)];
                GiveItem(character, prize.mUlid, prize.mCount);
                drawn.Add(prize);
            }
            return drawn;
        }
    }
}
