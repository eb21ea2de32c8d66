/*
 * Smoke grenade that removes itself once its explode effect's duration has elapsed. It turns off
 * the impact earthquake and plays an environment explosion sound on detonation.
 */
using UnityEngine;

using GameBase;

namespace LocalGame.Weapon.Projectile
{
    public class SmokeGrenade : Grenade
    {
        float time;
        public SmokeGrenade()
        {
            bImpactEarthquake = false;
            // Zero leaves the timeout in Update unarmed; SpawnEffect replaces it with an
            // absolute time.
            time = 0;
        }
        protected override void SpawnEffect(Vector3 hitPoint)
        {
            EffectBox effectBox = EffectDatabase.GetWeaponEffect(ItemWeapon.ItemTypeId, EffectType.ET_EXPLODE_SOIL, TextureType.Default);
            // An invalid effect returns before time is set, so Update never removes the grenade.
            if (!EffectDatabase.ValidBox(effectBox))
                return;
            GameObject fx = GameObject.Instantiate(effectBox.Prefab, transform.position, Quaternion.identity);
            EngineUtil.AutoDestroyEffectObj(fx);

            EffectDuration obj = fx.GetComponent<EffectDuration>();

            // Absolute expiry time: with Time.time at 12 and a duration of 8, Update destroys the
            // grenade once Time.time passes 20.
            time = Time.time + obj.Duration;
            
        }
        protected override void OnDetonate()
        {
            base.OnDetonate();
            PlaySound(SoundType.ST_EXPLODE_ENV);
        }
        public void Update()
        {
            if(time > 1e-5)
            {
                if (Time.time > time)
                {
                    base.Destroy();
                }
            }
        }
        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
