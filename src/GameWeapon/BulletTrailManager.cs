using System.Collections.Generic;
using UnityEngine;

namespace GameWeapon
{
    /// <summary>
    /// Shows bullet tracers between StartWorking and StopWorking. A tracer is the weapon's ET_Tracer
    /// effect; it flies from the muzzle along its rotation at the given speed and is put back in the
    /// pool after the given distance. A new tracer is made only when the caller allows it and no
    /// pooled one is free.
    /// </summary>
    public static class BulletTrailManager
    {
        private static bool sWorking;

        private static List<BulletTrail> sTrails = new List<BulletTrail>();

        public static void StartWorking()
        {
            sWorking = true;
        }

        public static void StopWorking()
        {
            sWorking = false;
            foreach (BulletTrail trail in sTrails)
            {
                if (trail != null)
                {
                    Object.Destroy(trail.gameObject);
                }
            }
            sTrails.Clear();
        }

        public static void Spawn(Vector3 position, Quaternion rotation, int itemTypeId, float distance, float speed, bool createIfNotEnough)
        {
            if (!sWorking)
            {
                return;
            }
            BulletTrail trail = null;
            foreach (BulletTrail pooled in sTrails)
            {
                if (pooled != null && !pooled.gameObject.activeSelf && pooled.ItemTypeId == itemTypeId)
                {
                    trail = pooled;
                    break;
                }
            }
            if (trail == null)
            {
                if (!createIfNotEnough)
                {
                    return;
                }
                EffectBox box = EffectDatabase.GetWeaponEffect(itemTypeId, EffectType.ET_Tracer, TextureType.Default);
                if (!EffectDatabase.ValidBox(box) || box.Prefab == null)
                {
                    return;
                }
                GameObject obj = Object.Instantiate(box.Prefab);
                trail = obj.AddComponent<BulletTrail>();
                trail.ItemTypeId = itemTypeId;
                sTrails.Add(trail);
            }
            trail.Fly(position, rotation, distance, speed);
        }

        /// <summary>
        /// One tracer in flight.
        /// </summary>
        private class BulletTrail : MonoBehaviour
        {
            public int ItemTypeId;

            private float mLeftDistance;

            private float mSpeed;

            public void Fly(Vector3 position, Quaternion rotation, float distance, float speed)
            {
                transform.position = position;
                transform.rotation = rotation;
                mLeftDistance = distance;
                mSpeed = speed;
                gameObject.SetActive(true);
            }

            public void Update()
            {
                float step = mSpeed * Time.deltaTime;
                if (step <= 0f || step >= mLeftDistance)
                {
                    gameObject.SetActive(false);
                    return;
                }
                transform.position += transform.forward * step;
                mLeftDistance -= step;
            }
        }
    }
}
