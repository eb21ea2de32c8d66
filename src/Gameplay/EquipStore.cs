using System;
using System.Collections.Generic;
using CSVData;

namespace Gameplay
{
    /// <summary>
    /// The character's items and equipment, keyed by ULid, as the server lists them. An item worn
    /// in a slot carries that slot as its EquipPos.
    /// </summary>
    public sealed class EquipStore : ObClassBase
    {
        /// <summary>
        /// Number of experience card families (EEquipExpFamily).
        /// </summary>
        public static readonly int FAMILY_COUNT = Enum.GetValues(typeof(EEquipExpFamily)).Length;

        private Dictionary<uint, EquipItem> mItems = new Dictionary<uint, EquipItem>();

        public EquipStore()
        {
            RegisterReplies();
        }

        private static bool mRepliesRegistered;

        /// <summary>
        /// Registers, once, the replies of the equipment requests. The server sends the changed
        /// items (PlayerFullInfoPacket) before each reply, so a reply shows the new state on the
        /// open equipment windows: a wear or image change (PlayerUlidSetPacket), a level-up
        /// (PlayerGradePacket: Value the item's ULid, Kind its new level), a star-up (PlayerRankPacket)
        /// and a component upgrade (PlayerUlidListPacket).
        /// </summary>
        private static void RegisterReplies()
        {
            if (mRepliesRegistered)
            {
                return;
            }
            mRepliesRegistered = true;
            NetworkDispatcher.GetInstance().Register<PlayerUlidSetPacket>(p => RefreshEquipWindows());
            NetworkDispatcher.GetInstance().Register<PlayerGradePacket>(p =>
            {
                RefreshEquipWindows();
                BehaviourLocator<WeaponLevelUpWindow, UISystem.WeaponLevelUpBhvr>.GetInstance().ShowLevelUp(p.Value, p.Kind);
            });
            NetworkDispatcher.GetInstance().Register<PlayerRankPacket>(p => RefreshEquipWindows());
            NetworkDispatcher.GetInstance().Register<PlayerUlidListPacket>(p => RefreshEquipWindows());
        }

        /// <summary>
        /// Shows the character's items again on each open equipment window.
        /// </summary>
        public static void RefreshEquipWindows()
        {
            BehaviourLocator<BagPanel, UISystem.BagBhvr>.GetInstance().Refresh();
            BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>.GetInstance().Refresh();
            BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().Refresh();
            BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>.GetInstance().Refresh();
            BehaviourLocator<EquipCompUpPanel, EquipCompUpBhvr>.GetInstance().Refresh();
            BehaviourLocator<ImageChangeWindow, ImageChangeBhvr>.GetInstance().Refresh();
        }

        /// <summary>
        /// Asks the server for the enhance state of an equipment (PlayerEquipAckPacket: EquipId the
        /// item's ULid).
        /// </summary>
        public static void SendLookUpEnhance(ulong equipId)
        {
            PlayerEquipAckPacket packet = new PlayerEquipAckPacket();
            packet.EquipId = (uint)equipId;
            SessionManager.GetInstance().Send(packet);
        }

        /// <summary>
        /// Takes the full equipment list; equipment no longer listed is dropped.
        /// </summary>
        public void UpdateData(SPlayerInfoEquip info, bool isNew)
        {
            if (info.mList == null)
            {
                return;
            }
            foreach (SPlayerInfoEquipNode node in info.mList)
            {
                EquipItem item;
                if (mItems.TryGetValue(node.mULid, out item))
                {
                    item.Update(node);
                }
                else
                {
                    item = EquipmentItem.IsMercenary(node.mULid) ? new EquipmentItem(node) : new EquipItem(node);
                    item.newItem = isNew;
                    mItems[node.mULid] = item;
                }
            }
            List<uint> unlisted = new List<uint>();
            foreach (EquipItem item in mItems.Values)
            {
                if (item.ItemBase != null && (item.ItemBase.IsWeapon() || item.ItemBase.IsArmor()) && !info.mList.Exists(node => node.mULid == item.Ulid))
                {
                    unlisted.Add(item.Ulid);
                }
            }
            foreach (uint ulid in unlisted)
            {
                mItems.Remove(ulid);
            }
            ReindexBag();
        }

        /// <summary>
        /// Takes the stackable items; a count of zero removes the item.
        /// </summary>
        public void UpdateData(SPlayerInfoItem info, bool isNew)
        {
            if (info.mList == null)
            {
                return;
            }
            foreach (SPlayerItemNode node in info.mList)
            {
                EquipItem item;
                if (node.mCount == 0)
                {
                    mItems.Remove(node.mULid);
                }
                else if (mItems.TryGetValue(node.mULid, out item))
                {
                    item.SetCount(node.mCount);
                    item.SetEquipPos(node.mEquipPos);
                }
                else
                {
                    item = new EquipItem(node);
                    item.newItem = isNew;
                    mItems[node.mULid] = item;
                }
            }
            ReindexBag();
        }

        /// <summary>
        /// Takes a count change of one item, as an update from the server reports it.
        /// </summary>
        public void ChangeCount(uint ulid, int delta)
        {
            EquipItem item;
            if (!mItems.TryGetValue(ulid, out item))
            {
                if (delta <= 0)
                {
                    return;
                }
                item = EquipmentItem.IsMercenary(ulid) ? new EquipmentItem(ulid) : new EquipItem(ulid);
                item.SetCount(0);
                item.newItem = true;
                mItems[ulid] = item;
            }
            long count = item.Count + delta;
            if (count <= 0)
            {
                mItems.Remove(ulid);
            }
            else
            {
                item.SetCount((uint)count);
            }
            ReindexBag();
        }

        private void ReindexBag()
        {
            int pos = 0;
            foreach (EquipItem item in mItems.Values)
            {
                item.BagPos = pos++;
            }
        }

        public EquipItem GetItem(uint ulid)
        {
            EquipItem item;
            mItems.TryGetValue(ulid, out item);
            return item;
        }

        /// <summary>
        /// The item worn in a slot, or null.
        /// </summary>
        public EquipItem GetItemByPos(EEquipPos pos)
        {
            foreach (EquipItem item in mItems.Values)
            {
                if (item.EquipPos == (uint)pos)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The item worn in a slot for a level; every level uses the same worn items.
        /// </summary>
        public EquipItem GetItemAt(EEquipPos pos, object outland)
        {
            return GetItemByPos(pos);
        }

        /// <summary>
        /// The item at a bag position, or null.
        /// </summary>
        public EquipItem GetItemByBagPos(int bagPos)
        {
            foreach (EquipItem item in mItems.Values)
            {
                if (item.BagPos == bagPos)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The first owned item of a table id, or null.
        /// </summary>
        public EquipItem FindItemByTypeId(uint itemTypeId)
        {
            foreach (EquipItem item in mItems.Values)
            {
                if (item.ItemTypeId == itemTypeId)
                {
                    return item;
                }
            }
            return null;
        }

        public EquipItem GetMeWearItemData(uint itemTypeId)
        {
            return FindItemByTypeId(itemTypeId);
        }

        /// <summary>
        /// Owned items of one equipment order (heads, frames, images, ...).
        /// </summary>
        public List<EquipItem> GetItemsByOrder(EEquipOrder order)
        {
            List<EquipItem> list = new List<EquipItem>();
            foreach (EquipItem item in mItems.Values)
            {
                ItemBaseData data = item.ItemBase;
                if (data != null && data.order == (uint)order)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Owned items of one item class (weapons, armours, materials).
        /// </summary>
        public List<EquipItem> GetItemsByClass(ClassId classId)
        {
            List<EquipItem> list = new List<EquipItem>();
            foreach (EquipItem item in mItems.Values)
            {
                ItemBaseData data = item.ItemBase;
                if (data != null && data.classId == (uint)classId)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The first owned experience card of a family, or null.
        /// </summary>
        public EquipItem GetFamilyFrontItem(EEquipExpFamily family)
        {
            foreach (EquipItem item in mItems.Values)
            {
                ItemBaseData data = item.ItemBase;
                if (data != null && data.classId == (uint)ClassId.Metarial && data.family == (uint)family)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
