/*
 * A spit projectile that differs from its base only by an arcHeight of 0.4.
 */
using GameBase;
using LocalGame.Weapon.Projectile;
using UnityEngine;
using LocalGame.Weapon;

namespace GameAI
{
    public class AIJumpSpitProjectile:AISpitProjectile
    {
        public AIJumpSpitProjectile()
        {
            arcHeight = 0.4f;
        }
    }
}
