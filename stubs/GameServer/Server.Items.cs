// Stand-in for the game server's bag: the items a character holds (stacks by item id, equipment
// with its slot and growth), sent in the player info's item and equipment sections; the other areas
// give and take items through it. Which item is a coin, equipment or a stack is read from the item
// tables (ItemBase, mercenary_info), as the client reads them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>Stackable items: count by item id (ULid).</summary>
        public Dictionary<uint, ushort> Items = new Dictionary<uint, ushort>();

        /// <summary>The slot a stackable item is worn in (a prop's ItemInfo slot), by item id; none while in the bag.</summary>
        public Dictionary<uint, byte> ItemSlots = new Dictionary<uint, byte>();

        /// <summary>Equipment, each with its slot (mEquipPos, 0 in the bag), experience, stars and holes.</summary>
        public List<SPlayerInfoEquipNode> Equips = new List<SPlayerInfoEquipNode>();

        /// <summary>Set once the character was given its template's start (with its first info).</summary>
        public bool Started;
    }

    public sealed partial class Server
    {
        /// <summary>The rows of each table read so far, by table name.</summary>
        private readonly Dictionary<string, List<Dictionary<string, string>>> mTables = new Dictionary<string, List<Dictionary<string, string>>>();

        private void RegisterItems()
        {
            Info(FillItems);
        }

        /// <summary>
        /// The rows of a table (a CSV file of the tables folder), each a cell by column header;
        /// quoted cells may hold commas.
        /// </summary>
        private List<Dictionary<string, string>> Table(string name)
        {
            List<Dictionary<string, string>> rows;
            if (mTables.TryGetValue(name, out rows))
            {
                return rows;
            }
            string[] lines = File.ReadAllLines(Path.Combine(mWorld.TablesPath, name + ".csv")).Where(line => line.Length > 0).ToArray();
            List<string> header = SplitCells(lines[0]);
            rows = new List<Dictionary<string, string>>();
            foreach (string line in lines.Skip(1))
            {
                List<string> cells = SplitCells(line);
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int i = 0; i < header.Count; i++)
                {
                    row[header[i]] = i < cells.Count ? cells[i] : string.Empty;
                }
                rows.Add(row);
            }
            mTables[name] = rows;
            return rows;
        }

        private static List<string> SplitCells(string line)
        {
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString());
            return cells;
        }

        /// <summary>The row of a table whose key column holds the value, or null.</summary>
        private Dictionary<string, string> Row(string table, string keyColumn, uint key)
        {
            return Table(table).Find(row => Number(row, keyColumn) == key);
        }

        /// <summary>A cell read as a number, 0 when empty or not one (as CastUtil reads it).</summary>
        private static uint Number(Dictionary<string, string> row, string column)
        {
            uint value;
            string cell;
            return row != null && row.TryGetValue(column, out cell) && uint.TryParse(cell, out value) ? value : 0;
        }

        /// <summary>The item table's row of an item id (ULid), or null.</summary>
        private Dictionary<string, string> ItemRow(uint ulid)
        {
            return Row("ItemBase", "id", ItemTypeUtil.ItemULidToTypeId(ulid));
        }

        /// <summary>
        /// Equipment is kept one node an item with its growth: weapons and armour (item table type)
        /// and mercenaries (the mercenary table), as the client's EquipStore tells them.
        /// </summary>
        private bool IsEquipment(uint ulid)
        {
            uint classId = Number(ItemRow(ulid), "type");
            return classId == (uint)CSVData.ClassId.Weapon || classId == (uint)CSVData.ClassId.Armor
                || Row("mercenary_info", "Tid", ItemTypeUtil.ItemULidToTypeId(ulid)) != null;
        }

        private void FillItems(Character character, PlayerFullInfoPacket info)
        {
            if (!character.Started)
            {
                character.Started = true;
                GiveList(character, Row("char_template", "Id", character.Job)["StartItems"], 1);
                // The start's first weapon is worn in the main slot.
                SPlayerInfoEquipNode weapon = character.Equips.Find(node => Number(ItemRow(node.mULid), "type") == (uint)CSVData.ClassId.Weapon);
                if (weapon != null)
                {
                    weapon.mEquipPos = (byte)EEquipPos.EEP_WEAPON;
                }
                // The start's first image (skin) is worn in the image slot, where the client's
                // character image reads it.
                SPlayerInfoEquipNode image = character.Equips.Find(node => Number(ItemRow(node.mULid), "typefamily") == (uint)EEquipOrder.E_EquipOrder_Image);
                if (image != null)
                {
                    image.mEquipPos = (byte)EEquipPos.EEP_IMAGE;
                }
                // The info's coins were filled before the start gave its coins.
                character.Coins.CopyTo(info.BaseInfo.mCoin, 0);
            }
            info.ItemInfo = new SPlayerInfoItem();
            info.ItemInfo.mList = new List<SPlayerItemNode>();
            foreach (KeyValuePair<uint, ushort> item in character.Items)
            {
                SPlayerItemNode node = new SPlayerItemNode();
                node.mULid = item.Key;
                node.mCount = item.Value;
                character.ItemSlots.TryGetValue(item.Key, out node.mEquipPos);
                info.ItemInfo.mList.Add(node);
            }
            info.ItemInfo.mCount = (ushort)info.ItemInfo.mList.Count;
            info.EquipInfo = new SPlayerInfoEquip();
            info.EquipInfo.mList = new List<SPlayerInfoEquipNode>(character.Equips);
            info.EquipInfo.mCount = (ushort)character.Equips.Count;
        }

        /// <summary>
        /// Gives each item of a list in the tables' form ("ulid;ulid:count;ulid_x:count"), times
        /// the number bought.
        /// </summary>
        private void GiveList(Character character, string list, uint times)
        {
            foreach (string entry in list.Split(';'))
            {
                string[] parts = entry.Split(':');
                uint ulid;
                if (uint.TryParse(parts[0].Split('_')[0], out ulid) && ulid != 0)
                {
                    GiveItem(character, ulid, (ushort)((parts.Length > 1 ? uint.Parse(parts[1]) : 1) * times));
                }
            }
        }

        /// <summary>
        /// Adds count of the item: a coin item (item table ItemType_Coin) to its coin family, the
        /// first of a new piece of equipment as its node and the others to its pieces, a stack to
        /// the bag.
        /// </summary>
        private void GiveItem(Character character, uint ulid, ushort count)
        {
            Dictionary<string, string> row = ItemRow(ulid);
            if (row != null && row["ItemType"] == "ItemType_Coin")
            {
                character.Coins[Number(row, "family")] += count;
                return;
            }
            if (IsEquipment(ulid))
            {
                SPlayerInfoEquipNode owned = character.Equips.Find(node => node.mULid / 10 == ulid / 10);
                if (owned == null)
                {
                    owned = new SPlayerInfoEquipNode();
                    owned.mULid = ulid;
                    character.Equips.Add(owned);
                    count--;
                }
                owned.mPieceLeft += count;
                return;
            }
            ushort held;
            character.Items.TryGetValue(ulid, out held);
            character.Items[ulid] = (ushort)(held + count);
        }

        /// <summary>
        /// Adds experience (the Exp coin family) and raises the character's level, never lowering it,
        /// to the highest level of the character level table (char_level_up) whose need it reaches: the
        /// NeedExp of that level in ItemLevelExp, the client's one level-by-experience table, on the
        /// scale it holds item levels to the player's (LEVEL_MULTIPLE_SWITCH). The player info sent
        /// next carries both (PlayerExpPacket).
        /// </summary>
        private void GiveExp(Character character, uint amount)
        {
            uint exp = character.Coins[(int)ECoinFamily.E_CoinFamily_Exp] += amount;
            foreach (Dictionary<string, string> row in Table("char_level_up"))
            {
                Dictionary<string, string> need = Row("ItemLevelExp", "Level", Number(row, "Level"));
                if (need != null && Number(need, "NeedExp") <= exp && Number(row, "Level") > character.Level)
                {
                    character.Level = (ushort)Number(row, "Level");
                }
            }
        }

        /// <summary>Takes count of the item from the bag; false, taking nothing, when it holds fewer.</summary>
        private static bool TakeItem(Character character, uint ulid, ushort count)
        {
            ushort held;
            if (!character.Items.TryGetValue(ulid, out held) || held < count)
            {
                return false;
            }
            // An item used up stays listed at 0 (the client drops an item when its count is 0).
            character.Items[ulid] = (ushort)(held - count);
            return true;
        }
    }
}
