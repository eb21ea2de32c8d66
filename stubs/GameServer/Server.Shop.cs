// Stand-in for the game server's shop: buying a shop row (ItemBiz) for coins, with its day and VIP
// limits and the treasure box's draw (ItemPack), the day shops (their rows, the refresh), and the
// day's purchase counts in the player info.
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

        /// <summary>The day shop's refreshes on the day DayShopRefreshDay (days since 1970).</summary>
        public uint DayShopRefreshes;
        public uint DayShopRefreshDay;
    }

    public sealed partial class Server
    {
        private static readonly Random mDraws = new Random();

        private void RegisterShop()
        {
            On<PlayerBizAckPacket>(OnBuy);
            On<PlayerGradeAckPacket>(OnBuyDaily);
            On<PlayerUseAckPacket>(OnRefreshDayShop);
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
        /// Buys State times the shop row Time (ItemBiz); the player info is sent again before the
        /// answer (PlayerBizPacket: Time the row, Kind the code), and a treasure box's draw after it
        /// (PlayerEquipGroupPacket: GroupId the row, UlidList the items drawn).
        /// </summary>
        private void OnBuy(Connection connection, PlayerBizAckPacket packet)
        {
            List<SPlayerUlidNode> drawn = new List<SPlayerUlidNode>();
            PlayerBizPacket reply = new PlayerBizPacket();
            reply.Time = packet.Time;
            reply.Kind = (ushort)Buy(connection, Row("ItemBiz", "BizId", packet.Time), packet.State, drawn);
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
        /// Buys an item of a day shop (PlayerGradeAckPacket: Value the item, Kind the EDayShopType):
        /// the shop table's PVP-shop row of that item selling for the shop's coin (for the biz daily
        /// shop, which a day shop's row names with its own buy button, DailyBizShopItem, the row
        /// whatever its coin), bought once. Answers PlayerScorePacket (Value the item, Kind the code).
        /// </summary>
        private void OnBuyDaily(Connection connection, PlayerGradeAckPacket packet)
        {
            EDayShopType shop = (EDayShopType)packet.Kind;
            Dictionary<string, string> row = Table("ItemBiz").Find(r => r["Item"].Split(';')[0].Split('_')[0] == packet.Value.ToString()
                && Number(r, "ItemBizType") == (uint)EItemBizType.E_ItemBiz_PVPShop && (shop == EDayShopType.EDS_BizDaily || (ECoinFamily)Number(r, "CostType") == DayShopCoin(shop)));
            PlayerScorePacket reply = new PlayerScorePacket();
            reply.Value = packet.Value;
            reply.Kind = (ushort)Buy(connection, row, 1, new List<SPlayerUlidNode>());
            connection.Send(PlayerScorePacket.MessageId, reply);
        }

        /// <summary>The coin a day shop sells for, as the day shop window shows it (the gem shop: diamonds).</summary>
        private static ECoinFamily DayShopCoin(EDayShopType shop)
        {
            switch (shop)
            {
                case EDayShopType.E_DayShopType_PCard: return ECoinFamily.E_CoinFamily_PCard;
                case EDayShopType.E_DayShopType_Ticket: return ECoinFamily.E_CoinFamily_Ticket;
                default: return ECoinFamily.E_CoinFamily_Real;
            }
        }

        /// <summary>
        /// Refreshes a day shop's goods (PlayerUseAckPacket: Kind the shop): the day's purchase
        /// counts of its rows start over. No table prices a refresh and the client sets no price
        /// (ChatRequester.DayShopRefreshPrice), so it costs nothing. Answers PlayerUsePacket (Time
        /// the refreshes today, Kind the code).
        /// </summary>
        private void OnRefreshDayShop(Connection connection, PlayerUseAckPacket packet)
        {
            Character character = connection.Character;
            uint today = (uint)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);
            character.DayShopRefreshes = character.DayShopRefreshDay == today ? character.DayShopRefreshes + 1 : 1;
            character.DayShopRefreshDay = today;
            foreach (Dictionary<string, string> row in Table("ItemBiz").FindAll(r => Number(r, "ItemBizType") == (uint)EItemBizType.E_ItemBiz_PVPShop
                && (ECoinFamily)Number(r, "CostType") == DayShopCoin((EDayShopType)packet.Kind) && character.BizStates.ContainsKey(Number(r, "BizId"))))
            {
                SPlayerInfoBizStateNode state = character.BizStates[Number(row, "BizId")];
                state.mBuyNumToday = 0;
                character.BizStates[state.mBizId] = state;
            }
            SendPlayerInfo(connection);
            PlayerUsePacket reply = new PlayerUsePacket();
            reply.Time = character.DayShopRefreshes;
            connection.Send(PlayerUsePacket.MessageId, reply);
        }

        /// <summary>
        /// Buys count times a shop row: refused (the code) for no row, over the row's VIP level or
        /// its day's count, or short of Cost × count in its CostType; else the coins go, the row's
        /// items come (a treasure box's are drawn from its ItemPack, into drawn), the counts rise and
        /// the player info is sent again.
        /// </summary>
        private EErrorCode Buy(Connection connection, Dictionary<string, string> row, uint count, List<SPlayerUlidNode> drawn)
        {
            Character character = connection.Character;
            uint bizId = Number(row, "BizId");
            SPlayerInfoBizStateNode state;
            character.BizStates.TryGetValue(bizId, out state);
            uint today = (uint)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);
            uint boughtToday = state.mBuyLast / 86400 == today ? state.mBuyNumToday : 0u;
            ECoinFamily costType = (ECoinFamily)Number(row, "CostType");
            uint price = Number(row, "Cost") * count;
            if (row == null || count == 0)
            {
                return EErrorCode.E_ECode_ShopBuy_IndexNull;
            }
            if (character.VipLevel < Number(row, "VipLimit"))
            {
                return EErrorCode.E_ECode_ShopBuy_LimitVip;
            }
            if (Number(row, "MaxBuyNumPerDay") > 0 && boughtToday + count > Number(row, "MaxBuyNumPerDay"))
            {
                return EErrorCode.E_ECode_ShopBuy_LimitDay;
            }
            if (character.Coins[(int)costType] < price)
            {
                return ShortOf(costType);
            }
            character.Coins[(int)costType] -= price;
            if (Number(row, "ItemBizType") == (uint)EItemBizType.E_ItemBiz_TreasureBoxShop)
            {
                drawn.AddRange(Draw(character, row["Item"], count));
            }
            else
            {
                GiveShopItems(character, row["Item"], count);
            }
            state.mBizId = bizId;
            state.mBuyNumToday = (ushort)(boughtToday + count);
            state.mBuyAll += count;
            state.mBuyLast = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            character.BizStates[bizId] = state;
            SendPlayerInfo(connection);
            return EErrorCode.E_ECode_Succeed;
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
                for (int slot = 1; slot <= 12; slot++)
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
