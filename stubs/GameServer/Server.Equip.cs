// Stand-in for the game server's equipment and mercenaries (both are equipment items and share the
// requests): wearing, level-up with experience cards (ItemLevelExp), star-up with pieces
// (equip_star_up) and component upgrades (materials of the item table, or coins for a mercenary).
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterEquip()
        {
            On<PlayerUlidSetAckPacket>(OnWear);
            On<PlayerUlidAckPacket2>(OnLevelUp);
            On<PlayerUseStateAckPacket>(OnStarUp);
            On<PlayerUlidListAckPacket>(OnComponentUp);
        }

        /// <summary>The character's equipment of an item id, or null.</summary>
        private static SPlayerInfoEquipNode FindEquip(Character character, ulong ulid)
        {
            return character.Equips.Find(node => node.mULid == ulid);
        }

        /// <summary>The level of an experience: the highest level of ItemLevelExp whose NeedExp it reaches.</summary>
        private uint LevelOf(uint exp)
        {
            uint level = 0;
            foreach (Dictionary<string, string> row in Table("ItemLevelExp"))
            {
                if (Number(row, "NeedExp") <= exp)
                {
                    level = Math.Max(level, Number(row, "Level"));
                }
            }
            return level;
        }

        /// <summary>The ItemLevelExp cell of a level.</summary>
        private uint LevelCell(uint level, string column)
        {
            return Number(Row("ItemLevelExp", "Level", level), column);
        }

        /// <summary>
        /// Puts an equipment, or a stackable item such as a prop, in a slot (Count; 0 takes it off);
        /// the slot's old item goes back to the bag. Answers PlayerUlidSetPacket with the slot and the item.
        /// </summary>
        private void OnWear(Connection connection, PlayerUlidSetAckPacket packet)
        {
            Character character = connection.Character;
            SPlayerInfoEquipNode item = packet.UlidList == null || packet.UlidList.Length == 0 ? null : FindEquip(character, packet.UlidList[0]);
            bool stack = item == null && packet.UlidList != null && packet.UlidList.Length > 0 && character.Items.ContainsKey((uint)packet.UlidList[0]);
            if (item == null && !stack)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_Null);
                return;
            }
            if (packet.Count >= (byte)EEquipPos.E_EquipPos_Limit)
            {
                Refuse(connection, EErrorCode.E_ECode_EquipMove_PosNull);
                return;
            }
            foreach (SPlayerInfoEquipNode worn in character.Equips.FindAll(node => node.mEquipPos == packet.Count && packet.Count != 0))
            {
                worn.mEquipPos = 0;
            }
            foreach (uint worn in character.ItemSlots.Where(slot => slot.Value == packet.Count).Select(slot => slot.Key).ToList())
            {
                character.ItemSlots.Remove(worn);
            }
            if (stack)
            {
                character.ItemSlots[(uint)packet.UlidList[0]] = packet.Count;
            }
            else
            {
                item.mEquipPos = packet.Count;
            }
            SendPlayerInfo(connection);
            PlayerUlidSetPacket reply = new PlayerUlidSetPacket();
            reply.Count = packet.Count;
            reply.UlidList = packet.UlidList;
            connection.Send(PlayerUlidSetPacket.MessageId, reply);
        }

        /// <summary>
        /// Feeds experience cards (UlidList) to an equipment (Count): each card gives its item row's
        /// Param1 and costs the coins of its level (ItemLevelExp CostCoin at the row's minLevel).
        /// The experience stops at the highest level allowed: the player's level
        /// (LEVEL_MULTIPLE_SWITCH times), the star's EquipLevelLimit and the item's maxLevel.
        /// Answers PlayerGradePacket (Value the item, Kind its new level).
        /// </summary>
        private void OnLevelUp(Connection connection, PlayerUlidAckPacket2 packet)
        {
            Character character = connection.Character;
            SPlayerInfoEquipNode item = FindEquip(character, packet.Count);
            if (item == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_Null);
                return;
            }
            List<SPlayerUlidNode> cards = new List<SPlayerUlidNode>(packet.UlidList ?? new SPlayerUlidNode[0]).FindAll(card => card.mUlid != 0 && card.mCount > 0);
            uint gain = 0;
            uint cost = 0;
            foreach (SPlayerUlidNode card in cards)
            {
                ushort held;
                Dictionary<string, string> row = ItemRow(card.mUlid);
                if (Number(row, "type") != (uint)CSVData.ClassId.Metarial || !character.Items.TryGetValue(card.mUlid, out held) || held < card.mCount)
                {
                    Refuse(connection, EErrorCode.E_ECode_EquipExpAdd_NoExpCard);
                    return;
                }
                gain += (uint)float.Parse(row["Param1"]) * card.mCount;
                cost += LevelCell(Number(row, "minLevel"), "CostCoin") * card.mCount;
            }
            if (cards.Count == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_EquipExpAdd_NoExpCard);
                return;
            }
            uint limit = Math.Min((uint)(character.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH), Number(ItemRow(item.mULid), "maxLevel"));
            Dictionary<string, string> star = Row("equip_star_up", "StarLevel", ItemTypeUtil.GetStarByItemULid(item.mULid));
            if (star != null)
            {
                limit = Math.Min(limit, Number(star, "EquipLevelLimit"));
            }
            if (LevelOf(item.mExp) >= limit)
            {
                Refuse(connection, EErrorCode.E_ECode_EquipExpAdd_GradeLimit);
                return;
            }
            if (character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] < cost)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_NoCoin);
                return;
            }
            character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] -= cost;
            foreach (SPlayerUlidNode card in cards)
            {
                TakeItem(character, card.mUlid, card.mCount);
            }
            item.mExp = Math.Min(item.mExp + gain, LevelCell(limit, "NeedExp"));
            SendPlayerInfo(connection);
            PlayerGradePacket reply = new PlayerGradePacket();
            reply.Value = item.mULid;
            reply.Kind = (ushort)LevelOf(item.mExp);
            connection.Send(PlayerGradePacket.MessageId, reply);
        }

        /// <summary>
        /// Raises an equipment (Time) one star: the next row of equip_star_up, once the item has
        /// reached its star's EquipLevelLimit, for the next row's StarUpPieces of its pieces. The
        /// star is part of the ULid (type id × 10 + star × 3 + level digit), so the item takes a new
        /// one; a star past what one digit holds is the limit. Answers PlayerRankPacket (Value the new ULid).
        /// </summary>
        private void OnStarUp(Connection connection, PlayerUseStateAckPacket packet)
        {
            Character character = connection.Character;
            SPlayerInfoEquipNode item = FindEquip(character, packet.Time);
            if (item == null || packet.State != (byte)EReasonType.E_ReasonType_EquipStarUp)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_Null);
                return;
            }
            uint star = ItemTypeUtil.GetStarByItemULid(item.mULid);
            uint levelDigit = item.mULid % 10 - star * 3;
            Dictionary<string, string> next = Row("equip_star_up", "StarLevel", star + 1);
            if (next == null || (star + 1) * 3 + levelDigit > 9)
            {
                Refuse(connection, EErrorCode.E_ECode_EquipStarUp_UpLimit);
                return;
            }
            if (LevelOf(item.mExp) < Number(Row("equip_star_up", "StarLevel", star), "EquipLevelLimit"))
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_ErrGrade);
                return;
            }
            if (item.mPieceLeft < Number(next, "StarUpPieces"))
            {
                Refuse(connection, EErrorCode.E_ECode_EquipStarUp_NotEnough);
                return;
            }
            item.mPieceLeft -= (ushort)Number(next, "StarUpPieces");
            item.mULid = ItemTypeUtil.ItemTypeToULId(ItemTypeUtil.ItemULidToTypeId(item.mULid), star + 1, levelDigit);
            SendPlayerInfo(connection);
            PlayerRankPacket reply = new PlayerRankPacket();
            reply.Value = item.mULid;
            connection.Send(PlayerRankPacket.MessageId, reply);
        }

        /// <summary>
        /// Raises a component hole (Count, from 1) of an equipment (UlidList) a level. A mercenary's
        /// stays below its level and costs the coins of the new level (ItemLevelExp CostCoin);
        /// other equipment spends one material of the item table: type Metarial, the item's
        /// typefamily, family the hole - 1, grade the new level. Answers PlayerUlidListPacket.
        /// </summary>
        private void OnComponentUp(Connection connection, PlayerUlidListAckPacket packet)
        {
            Character character = connection.Character;
            SPlayerInfoEquipNode item = packet.UlidList == null || packet.UlidList.Count == 0 ? null : FindEquip(character, packet.UlidList[0]);
            if (item == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_Null);
                return;
            }
            if (packet.Count < 1 || packet.Count > (int)EEquipHole.E_EquipHole_Limit)
            {
                Refuse(connection, EErrorCode.E_ECode_Equip_ErrHole);
                return;
            }
            uint level = item.mHole[packet.Count - 1];
            if (Row("mercenary_info", "Tid", ItemTypeUtil.ItemULidToTypeId(item.mULid)) != null)
            {
                uint cost = LevelCell(level + 1, "CostCoin");
                if (level >= LevelOf(item.mExp))
                {
                    Refuse(connection, EErrorCode.E_ECode_EquipHoleUp_UpLimit);
                    return;
                }
                if (character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] < cost)
                {
                    Refuse(connection, EErrorCode.E_ECode_Equip_NoCoin);
                    return;
                }
                character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] -= cost;
            }
            else
            {
                Dictionary<string, string> order = ItemRow(item.mULid);
                Dictionary<string, string> material = Table("ItemBase").Find(row => Number(row, "type") == (uint)CSVData.ClassId.Metarial
                    && row["typefamily"] == order["typefamily"] && Number(row, "family") == packet.Count - 1u && Number(row, "grade") == level + 1);
                if (material == null)
                {
                    Refuse(connection, EErrorCode.E_ECode_EquipHoleUp_UpLimit);
                    return;
                }
                if (!TakeItem(character, ItemTypeUtil.ItemTypeToULId(Number(material, "id")), 1))
                {
                    Refuse(connection, EErrorCode.E_ECode_EquipHoleUp_NotEnough);
                    return;
                }
            }
            item.mHole[packet.Count - 1]++;
            SendPlayerInfo(connection);
            PlayerUlidListPacket reply = new PlayerUlidListPacket();
            reply.Count = packet.Count;
            reply.UlidList = packet.UlidList.ToArray();
            connection.Send(PlayerUlidListPacket.MessageId, reply);
        }
    }
}
