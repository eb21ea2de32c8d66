/*
 * Holds the widgets of a PVP match's weapon panel: one slot per weapon in UIItems, each with a
 * root object, an icon, bullet labels and a progress bar that its two methods tint.
 */
using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpWeaponView window's prefab.
    /// </summary>
    public class PVPWeaponBhvr : UIBehavior
    {
        /// <summary>One weapon slot.</summary>
        [System.Serializable]
        public class _UIItem
        {
            public GameObject RootObj;
            public UISprite WeaponIcon;
            public UILabel CurBulletText;
            public UILabel MiddleText;
            public UILabel MaxBulletText;
            public UISlider ProgressBar;

            public void SetWeaponIconColor(Color color)
            {
                WeaponIcon.color = color;
            }

            public void SetProgressBarColor(Color color)
            {
                // Tints only the slider's foreground widget, so the bar's background keeps the
                // prefab's color.
                ProgressBar.foregroundWidget.color = color;
            }
        }

        public _UIItem[] UIItems;
    }
}
