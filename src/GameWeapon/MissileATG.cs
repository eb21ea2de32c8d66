/*
 * Declares a missile built on GrenadeRaycast, with gravity of 9.8 downward, a spin speed of 360
 * and Pawn as its target type.
 */
using GameBase;
using GameWeapon;
using LocalGame.Weapon.Projectile;
using UnityEngine;

namespace GameWeapon
{
    sealed class MissileATG : GrenadeRaycast
    {
        PawnBase Intruder;
         

        public float acceleration = 38;

        private WeaponATG model;

        GameObject Hit;


        public MissileATG()
        {
            gravityAcceleration = new Vector3(0, -9.8f ,0);
            spinSpeed = 360.0f;
            targetType = typeof(Pawn); // just keep all rockets seeking to all raycast
        }

        private void ShowExplodeEffect(Vector3 hitPoint)
        {
        }
    }
}
