/*
 * Holds an add-bullet prompt's gun icon, bullet count label and tweened button.
 */
using UnityEngine;

namespace UISystem
{
    public class AddBulletBhvr : UIBehavior
    {
        public UISprite GunIcon;
        public UILabel BulletCntLabel;
        public GameObject TweenBtn;
    }
}
