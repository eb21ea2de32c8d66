using System.Collections.Generic;
using CSVData;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ImageChangeBhvr.
    /// </summary>
    public sealed class ImageChangeWindow : BehaviourLocator<ImageChangeWindow, ImageChangeBhvr>
    {
        public EquipItem imageHelper;

        /// <summary>
        /// Answers close and, for the image at an index of the list (owned images first, then
        /// those of the item table not owned): show it, wear it, or look at it.
        /// </summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            ImageChangeBhvr change = GetBhvr();
            change.RegisterMessage(ImageChangeBhvr.GroupKey.OnHide, CloseWindow);
            change.RegisterMessageOneMessage(ImageChangeBhvr.GroupKey.ImageInfoShow, index => ShowImage(index));
            change.RegisterMessageOneMessage(ImageChangeBhvr.GroupKey.CheckImage, index => ShowImage(index));
            change.RegisterMessageOneMessage(ImageChangeBhvr.GroupKey.ChangeImage, OnChangeImage);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>The images: owned ones, then templates of the table's images not owned.</summary>
        private List<EquipItem> Images()
        {
            List<EquipItem> images = GameContext<EquipStore>.instance.GetItemsByOrder(EEquipOrder.E_EquipOrder_Image);
            foreach (ItemBaseData data in ItemBaseCsv.Instance.GetAllImage())
            {
                if (!images.Exists(item => item.ItemTypeId == data.id))
                {
                    images.Add(EquipItem.Create(data.id));
                }
            }
            return images;
        }

        /// <summary>Fills the image list; imageHelper is the image worn.</summary>
        public void Refresh()
        {
            ImageChangeBhvr change = GetBhvr();
            if (change == null || !isActive || GameContext.GetInstance() == null)
            {
                return;
            }
            imageHelper = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_IMAGE);
            change.ImageList.SetData(new List<IEndlessDataProvider>(Images()));
        }

        private void ShowImage(int index)
        {
            List<EquipItem> images = Images();
            if (index >= 0 && index < images.Count)
            {
                BehaviourLocator<ImageShowWindow, UISystem.ImageShowBhvr>.GetInstance().Show(images[index]);
            }
        }

        /// <summary>Wears an owned image; one not owned is shown with its jump to the shop.</summary>
        private void OnChangeImage(int index)
        {
            List<EquipItem> images = Images();
            if (index < 0 || index >= images.Count)
            {
                return;
            }
            EquipItem owned = GameContext<EquipStore>.instance.GetItem(images[index].Ulid);
            if (owned != null)
            {
                ChatRequester.WearEquip(owned.BagPos, EEquipPos.EEP_IMAGE);
            }
            else
            {
                ShowImage(index);
            }
        }
    }
}
