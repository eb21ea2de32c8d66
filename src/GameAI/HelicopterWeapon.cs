/*
 * Helicopter weapon that hides bullet trails and installs a HelicopterWeaponHelper as its first
 * fire mode.
 */
using UnityEngine;
using GameBase;
using Gameplay;


namespace GameAI
{
    internal sealed class HelicopterWeapon : Weapon
    {
        public HelicopterWeapon()
        {
        }

        override protected void AddTypeSpecificComponents()
        {
            IsShowBulletTrail = false;
            FireModeList[0] = base.gameObject.AddComponent<HelicopterWeaponHelper>();
            // The helper is initialised with this weapon, mode index 0 and ItemData.
            FireModeList[0].init(this, 0, ItemData);
        }
    }

}
