using System.Collections.Generic;
using UnityEngine;
using UISystem;

namespace Gameplay
{
    public sealed class BagPanel : BehaviourLocator<BagPanel, UISystem.BagBhvr>
    {
        /// <summary>
        /// Guide steps for the bag. ELimit is the count of steps and also the value meaning no
        /// step.
        /// </summary>
        public enum GuideType
        {
            ELevelUp,
            EEquip,
            EClose,
            EReform,
            ELimit
        }

        /// <summary>
        /// Starts at ELimit, the value meaning no guide step is active.
        /// </summary>
        public int guideLimit = (int)GuideType.ELimit;
        public int ItemCount;
        bool mIsGuiding = false;
        bool mIsGuideType;

        /// <summary>
        /// The item type shown (the index of ItemTypeCheckbox, in the order of the six lists:
        /// equipment, mercenaries, components, materials, pieces, images) and the kind picked on
        /// the equipment and piece tabs (0 all, 1 weapons, 2 armours).
        /// </summary>
        private int mItemType;
        private int mEquipType;
        private int mPieceType;

        /// <summary>Answers the bag's buttons: close, equipment kind, piece kind, item type.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            BagBhvr bag = GetBhvr();
            bag.RegisterMessage(BagBhvr.GroupKey.Hide, CloseWindow);
            bag.RegisterMessageOneMessage(BagBhvr.GroupKey.OnClickEquipType, index => { mEquipType = index; Refresh(); });
            bag.RegisterMessageOneMessage(BagBhvr.GroupKey.OnClickPieceType, index => { mPieceType = index; Refresh(); });
            bag.RegisterMessageOneMessage(BagBhvr.GroupKey.OnItemTypeBtn, index => { mItemType = index; Refresh(); });
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>
        /// Shows the list of the chosen item type, filled from the character's items, and hides
        /// the others; ItemCount is the number of items shown.
        /// </summary>
        public void Refresh()
        {
            BagBhvr bag = GetBhvr();
            EquipStore store = GameContext<EquipStore>.instance;
            if (bag == null || store == null || !isActive)
            {
                return;
            }
            List<EquipItem> equips = store.GetItemsByClass(CSVData.ClassId.Weapon);
            equips.AddRange(store.GetItemsByClass(CSVData.ClassId.Armor));
            equips.RemoveAll(item => EquipmentItem.IsMercenary(item.Ulid) || item.ItemBase.order == (uint)EEquipOrder.E_EquipOrder_Image);
            List<EquipItem> materials = store.GetItemsByClass(CSVData.ClassId.Metarial);
            List<EquipItem>[] lists = new List<EquipItem>[]
            {
                equips.FindAll(item => IsOfKind(item, mEquipType)),
                store.GetItemsByOrder(EEquipOrder.E_EquipOrder_Pet),
                materials.FindAll(material => equips.Exists(item => item.ItemBase.order == material.ItemBase.order)),
                materials,
                equips.FindAll(item => item.Count > 1 && IsOfKind(item, mPieceType + 1)),
                store.GetItemsByOrder(EEquipOrder.E_EquipOrder_Image),
            };
            EndlessList[] views = { bag.EquipEndlessList, bag.PetEndlessList, bag.ComponentlessList, bag.MaterialEndlessList, bag.PiecelessList, bag.ImageEndlessList };
            for (int i = 0; i < views.Length; i++)
            {
                if (views[i] != null)
                {
                    UITools.SetActive(views[i].gameObject, i == mItemType);
                }
            }
            ItemCount = lists[mItemType].Count;
            if (views[mItemType] != null)
            {
                views[mItemType].SetData(new List<IEndlessDataProvider>(lists[mItemType]));
            }
        }

        /// <summary>Kind 0 takes every item, 1 the weapons, 2 the armours.</summary>
        private static bool IsOfKind(EquipItem item, int kind)
        {
            return kind == 0 || (kind == 1 && item.ItemBase.IsWeapon()) || (kind == 2 && item.ItemBase.IsArmor());
        }
    }
}
