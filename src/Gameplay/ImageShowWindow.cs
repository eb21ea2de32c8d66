using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ImageShowBhvr.
    /// </summary>
    public sealed class ImageShowWindow : BehaviourLocator<ImageShowWindow, UISystem.ImageShowBhvr>
    {
        private EquipItem equipItem;

        /// <summary>Opens the window on an image (skin); null shows the one worn.</summary>
        public void Show(EquipItem item)
        {
            equipItem = item;
            OpenWindow();
        }

        /// <summary>Answers close, the jump to the image shop and wearing the image shown.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            ImageShowBhvr show = GetBhvr();
            show.RegisterMessage(ImageShowBhvr.GroupKey.Hide, CloseWindow);
            show.RegisterMessage(ImageShowBhvr.GroupKey.JumpShop, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Shop, (uint)EJumpShop.EJump_ShopImage));
            show.RegisterMessage(ImageShowBhvr.GroupKey.ChangeImage, OnChangeImage);
        }

        /// <summary>
        /// Shows the image's name and text; an owned image offers to be worn (EquipObj), one not
        /// owned the jump to the shop (JumpObj).
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            ImageShowBhvr show = GetBhvr();
            if (show == null || GameContext.GetInstance() == null)
            {
                return;
            }
            if (equipItem == null)
            {
                equipItem = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_IMAGE);
            }
            EquipItem owned = equipItem == null ? null : GameContext<EquipStore>.instance.FindItemByTypeId(equipItem.ItemTypeId);
            UITools.SetActive(show.EquipObj, owned != null && owned.EquipPos != (uint)EEquipPos.EEP_IMAGE);
            UITools.SetActive(show.JumpObj, owned == null);
            if (equipItem != null && equipItem.ItemBase != null)
            {
                UITools.FillLabel(show.Name, equipItem.ItemBase.Name());
                UITools.FillLabel(show.Info, equipItem.ItemBase.GetDesc());
            }
        }

        /// <summary>Wears the image shown, when owned; the server's reply refreshes the windows.</summary>
        private void OnChangeImage()
        {
            EquipItem owned = equipItem == null ? null : GameContext<EquipStore>.instance.FindItemByTypeId(equipItem.ItemTypeId);
            if (owned != null)
            {
                ChatRequester.WearEquip(owned.BagPos, EEquipPos.EEP_IMAGE);
                CloseWindow();
            }
        }
    }
}
