// Stand-in for the game server's bag: the items a character holds (stacks by item id, equipment
// with its slot and growth), sent in the player info's item and equipment sections; the other areas
// give and take items through it.
using System.Collections.Generic;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>Stackable items: count by item id (ULid).</summary>
        public Dictionary<uint, ushort> Items = new Dictionary<uint, ushort>();

        /// <summary>Equipment, each with its slot (mEquipPos, 0 in the bag), experience, stars and holes.</summary>
        public List<SPlayerInfoEquipNode> Equips = new List<SPlayerInfoEquipNode>();
    }

    public sealed partial class Server
    {
        private void RegisterItems()
        {
            Info(FillItems);
        }

        private static void FillItems(Character character, PlayerFullInfoPacket info)
        {
            info.ItemInfo = new SPlayerInfoItem();
            info.ItemInfo.mList = new List<SPlayerItemNode>();
            foreach (KeyValuePair<uint, ushort> item in character.Items)
            {
                SPlayerItemNode node = new SPlayerItemNode();
                node.mULid = item.Key;
                node.mCount = item.Value;
                info.ItemInfo.mList.Add(node);
            }
            info.ItemInfo.mCount = (ushort)info.ItemInfo.mList.Count;
            info.EquipInfo = new SPlayerInfoEquip();
            info.EquipInfo.mList = new List<SPlayerInfoEquipNode>(character.Equips);
            info.EquipInfo.mCount = (ushort)character.Equips.Count;
        }

        /// <summary>Adds count of the item to the bag.</summary>
        private static void GiveItem(Character character, uint ulid, ushort count)
        {
            ushort held;
            character.Items.TryGetValue(ulid, out held);
            character.Items[ulid] = (ushort)(held + count);
        }

        /// <summary>Takes count of the item from the bag; false, taking nothing, when it holds fewer.</summary>
        private static bool TakeItem(Character character, uint ulid, ushort count)
        {
            ushort held;
            if (!character.Items.TryGetValue(ulid, out held) || held < count)
            {
                return false;
            }
            if (held == count)
            {
                character.Items.Remove(ulid);
            }
            else
            {
                character.Items[ulid] = (ushort)(held - count);
            }
            return true;
        }
    }
}
