/*
 * Shows a weapon's icon and its new bullet count when that weapon gets ammo. The count is stored
 * first, then the window is opened, and the icon comes from the item table row for the weapon
 * type.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class AddBulletPanel : BehaviourLocator<AddBulletPanel, UISystem.AddBulletBhvr>
    {
        private int bulletCount = 0;
        private int buyBulletCount = 0;

        /// <summary>
        /// Shows the weapon that got ammo and its bullet count now.
        /// </summary>
        public void ShowInfo(int weaponTypeId, int count)
        {
            bulletCount = count;
            OpenWindow();
            // The window may still be unavailable after OpenWindow, so the labels are filled only
            // once it exists.
            if (win == null)
            {
                return;
            }
            ItemBaseData data = CSVData.ItemBaseCsv.Instance.GetItemData((uint)weaponTypeId);
            UISystem.UITools.FillSprite(GetBhvr().GunIcon, data != null ? data.Icon : string.Empty);
            GetBhvr().BulletCntLabel.text = bulletCount.ToString();
        }
    }
}
