/*
 * Shakes the parent transform of the object this sits on. DoShake sets the shake amount to
 * ShakeIntensity, and each UpdateShake call (driven from outside) jitters the parent until the
 * amount drops to zero, then clears Shaking. Start caches the parent, so it must run before
 * UpdateShake.
 */
using UnityEngine;

namespace GameBase
{
    public class CameraShakeEffect : MonoBehaviour
    {
        public bool Shaking;
        private float mShakeAmount;
        private Transform mShakeTarget;
        public float ShakeDecay = 0.002f;
        public float ShakeIntensity = 0.3f;
        public float AffectDistance = 10f;

        public void Start()
        {
            mShakeTarget = transform.parent;
        }

        public void Reset()
        {
            mShakeAmount = 0f;
            Shaking = false;
        }

        public void UpdateShake()
        {
            if (mShakeAmount > 0f)
            {
                Quaternion rot = mShakeTarget.rotation;
                mShakeTarget.position += Random.insideUnitSphere * ShakeIntensity;
                // Each quaternion component gets a random offset of up to ±0.2×ShakeIntensity,
                // which is ±0.06 at the default 0.3.
                mShakeTarget.rotation = new Quaternion(
                    rot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f,
                    rot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f,
                    rot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f,
                    rot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f);
                // With the defaults, 0.3 / 0.002 gives about 150 calls before the shake ends.
                mShakeAmount -= ShakeDecay;
            }
            else if (Shaking)
            {
                Shaking = false;
            }
        }

        public void DoShake()
        {
            mShakeAmount = ShakeIntensity;
            Shaking = true;
        }
    }
}
