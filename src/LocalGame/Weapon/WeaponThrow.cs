using UnityEngine;
using GameBase;
using LocalGame.Weapon.Projectile;

namespace LocalGame.Weapon
{
    /// <summary>
    /// A thrown weapon: each shot throws a grenade of the weapon's item from just in front of the
    /// fire position, up at an angle along the view.
    /// </summary>
    public class WeaponThrow : GameBase.Weapon
    {
        /// <summary>
        /// Launch speed of the grenade, as the PvP throw (NetWeaponThrow) uses.
        /// </summary>
        private const float ThrowPower = 40f;

        public WeaponThrow()
        {
            Droppable = true;
        }

        public override void PlayFire(bool isLoop, int mode)
        {
            base.PlayFire(isLoop, mode);
            Throw();
        }

        /// <summary>
        /// Start and velocity as the PvP throw computes them: a little right, up and ahead of the
        /// fire position, turned 60 degrees about the right axis.
        /// </summary>
        public void Throw()
        {
            Vector3 direction = Instigator.GetViewDirection(Vector3.zero);
            Vector3 right = Instigator.transform.right;
            Vector3 up = Vector3.Cross(direction, right);
            Vector3 offset = new Vector3(0.0f, 0.25f, 0.25f);
            Vector3 position = GetFirePosition() + right * offset.x + up * offset.y + direction * offset.z;

            Quaternion existRot = transform.rotation;
            transform.rotation = Quaternion.identity;
            transform.forward = direction;
            transform.Rotate(transform.right, 60f, Space.World);
            direction = transform.forward;
            transform.rotation = existRot;

            Grenade grenade = GameLevel.Spawn<Grenade>(Instigator, position, Quaternion.identity);
            grenade.SetParam(ItemWeapon, direction * ThrowPower);
            grenade.Deploy();
        }
    }
}
