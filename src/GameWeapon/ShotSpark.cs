using UnityEngine;
using GameAI;

namespace GameWeapon
{
    /// <summary>
    /// The spark of a shot where it hits: a wound on a pawn, a bullet hit elsewhere (as
    /// NetShotSpark does in PvP).
    /// </summary>
    public static class ShotSpark
    {
        public static void Spawn(Vector3 point, Vector3 normal, AIPawn target, Collider collider, int itemTypeId)
        {
            NetGame.ImpactEffectSpawner.PlayHit(point, normal, collider, itemTypeId, target != null ? EffectType.hitWound : EffectType.BulletHit);
        }
    }
}
