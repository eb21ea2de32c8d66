using UnityEngine;

namespace NetGame
{
    /// <summary>
    /// The spark of a bullet where it hits: a wound on an attackable target, a bullet hit elsewhere.
    /// </summary>
    public static class NetShotSpark
    {
        public static void Spawn(Vector3 point, Vector3 normal, NetAttackable target, Collider collider, int itemTypeId)
        {
            ImpactEffectSpawner.PlayHit(point, normal, collider, itemTypeId, target != null ? EffectType.hitWound : EffectType.BulletHit);
        }
    }
}
