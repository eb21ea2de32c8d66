/*
 * A projectile type, spawned by BossWorm.CreateProjectile, that only configures its base
 * AISpitProjectile in its constructor: a normal attacker type plus the resource paths for its
 * model and its impact effect.
 */
using System.Text;
using UnityEngine;

namespace GameAI
{
    sealed class BossWormProjectile : AISpitProjectile
    {
        public BossWormProjectile()
        {
            attackerKind = global::AttackerType.Normal;

            modelPath = System.Text.Encoding.ASCII.GetString(new byte[] { 101, 102, 102, 101, 99, 116, 115, 47, 101, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 46, 117, 110, 105, 116, 121, 51, 100, 47, 69, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 95, 110, 105, 117, 100, 52, 95, 50 });  
            impactEffectPath = System.Text.Encoding.ASCII.GetString(new byte[] { 101, 102, 102, 101, 99, 116, 115, 47, 101, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 46, 117, 110, 105, 116, 121, 51, 100, 47, 69, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 95, 104, 117, 105, 115, 104, 101, 110, 103, 95, 48, 49 });
        }
    }
}
