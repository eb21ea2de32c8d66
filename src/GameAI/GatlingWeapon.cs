/*
 * Weapon for the gatling AI whose first fire mode is a GatlingHitbox without bullet trails and
 * whose fire position comes from its owner.
 */
using UnityEngine;
using LocalGame.Weapon;
using GameBase;
using LocalGame.Weapon.Projectile;
using Gameplay;

namespace GameAI
{
    sealed class GatlingWeapon:Weapon
    {
        AIgatling skillOwner;
        protected override void AddTypeSpecificComponents ()
        {
            FireModeList [0] = gameObject.AddComponent<GatlingHitbox> ();
            FireModeList [0].InitComponent (this, (int)WeaponStatus.LaserShoot, ItemData);
            IsShowBulletTrail = false;

            // GetFirePosition depends on this cast, so the owner must be an AIgatling.
            skillOwner = OwnerPawn as AIgatling;
        }

        public override Vector3 GetFirePosition ()
        {
            return skillOwner.GetFirePosition ();
        }

    }
}
