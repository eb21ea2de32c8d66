using UnityEngine;
using GameBase;

namespace GameAI
{
    /// <summary>
    /// The final-shot effect (prefab Effect/Weapon/LastShot): the bullet flies from the killing
    /// weapon's trace start along its trace at FlySpeed until it has covered MaxFlyDist, the
    /// distance from the shooter to HitPawn; then OnHit fires, and HoldTime later OnFinish fires
    /// and the effect is destroyed. The shooter counts as in a last-shot effect while it runs.
    /// </summary>
    public class LastShotEffect : MonoBehaviour
    {
        public delegate void FinishEvent();

        public event FinishEvent OnHit;

        public event FinishEvent OnFinish;

        public PawnBase HitPawn;

        public float MaxFlyDist;

        /// <summary>
        /// Bullet speed in units per second (set on the prefab).
        /// </summary>
        public float FlySpeed;

        /// <summary>
        /// Seconds from the hit to OnFinish (set on the prefab).
        /// </summary>
        public float HoldTime;

        private PawnBase mShooter;
        private Vector3 mDir;
        private float mFlyDist;
        private bool mHit;
        private float mHitTime;

        public void Init(WeaponBase weapon, Vector3 traceStart, Vector3 traceDir)
        {
            mShooter = weapon.Instigator;
            mDir = traceDir.normalized;
            mFlyDist = 0f;
            mHit = false;
            transform.position = traceStart;
            transform.rotation = Quaternion.LookRotation(mDir);
            if (mShooter != null)
            {
                mShooter.IsInLastShotEffect = true;
                mShooter.LastShotEffectTime = Time.time;
            }
        }

        private void Update()
        {
            if (!mHit)
            {
                float step = Mathf.Min(FlySpeed * Time.deltaTime, MaxFlyDist - mFlyDist);
                mFlyDist += step;
                transform.position += mDir * step;
                if (mFlyDist >= MaxFlyDist)
                {
                    mHit = true;
                    mHitTime = Time.time;
                    if (OnHit != null)
                    {
                        OnHit();
                    }
                }
                return;
            }
            if (Time.time - mHitTime >= HoldTime)
            {
                if (mShooter != null)
                {
                    mShooter.IsInLastShotEffect = false;
                }
                if (OnFinish != null)
                {
                    OnFinish();
                }
                Destroy(gameObject);
            }
        }
    }
}
