using UnityEngine;

namespace NetGame
{
    /// <summary>
    /// Plays the effects of bullets hitting something, between Initialize and Destroy of the match.
    /// The effect comes from EffectDatabase by weapon, effect type and the surface's texture.
    /// </summary>
    public static class ImpactEffectSpawner
    {
        private static bool sWorking;

        public static void Initialize()
        {
            sWorking = true;
        }

        public static void Destroy()
        {
            sWorking = false;
        }

        public static void PlayHit(Vector3 point, Vector3 normal, Collider collider, int itemTypeId, EffectType type)
        {
            if (!sWorking)
            {
                return;
            }
            Renderer renderer = collider != null ? collider.GetComponent<Renderer>() : null;
            TextureType texture = renderer != null ? EngineUtil.GetTextureType(renderer) : TextureType.Default;
            EffectBox box = EffectDatabase.GetWeaponEffect(itemTypeId, type, texture);
            if (EffectDatabase.ValidBox(box) && box.Prefab != null)
            {
                GameObject effect = Object.Instantiate(box.Prefab, point, Quaternion.LookRotation(normal));
                EngineUtil.AutoDestroyEffectObj(effect);
            }
        }
    }
}
