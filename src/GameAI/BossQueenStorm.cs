/*
 * Flies a missile from its spawn point to a marker along per-axis curves keyed at time 0 and at
 * the flight time; SetParams builds the path once and CalcDstPos samples it. The marker must be
 * assigned before SetParams. Update detonates within 0.1 units of the marker, and Destroy hides
 * the marker again.
 */
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
    sealed class BossQueenStorm : AISpitProjectile
    {
        AnimationCurve xc;
        AnimationCurve yc;
        AnimationCurve zc;
        Vector3 dir;
        float lastTime;
        BossMissileTarget missileTarget;

        public BossQueenStorm()
            : base()
        {
            modelPath = "models/effect/queenmissile/Queenmissile";
            impactEffectPath = "queenmissile_pos";
        }

        public BossMissileTarget MissileTarget
        {
            get { return missileTarget; }
            set { missileTarget = value; }
        }

        public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
        {
            base.SetParams(inDamage, inRadius, dest, inItemUniqueId, time);
            xc = new AnimationCurve();
            yc = new AnimationCurve();
            zc = new AnimationCurve();
            Vector3 p = Position;
            xc.AddKey(0, p.x);
            yc.AddKey(0, p.y);
            zc.AddKey(0, p.z);
            Vector3 b = missileTarget.transform.position;
            xc.AddKey(time, b.x);
            yc.AddKey(time, b.y);
            zc.AddKey(time, b.z);
            // The marker's position replaces the dest argument, which only reaches the base call.
            targetPosition = b;
            dir = (targetPosition - p).normalized;
            lastTime = time;
            Transform.forward = (targetPosition - p).normalized;
        }

        public override void Destroy()
        {
            if (MissileTarget != null)
                MissileTarget.gameObject.SetActive(false);
            base.Destroy();
        }

        protected override Vector3 CalcDstPos()
        {
            float delta = UnityEngine.Time.time - flightStartTime;

            // While a marker is set, the curves are always used. The straight path applies only
            // after the flight time with no marker, at 50 units per second: one unit per step at a
            // fixed delta of 0.02 s.
            if (delta < lastTime || MissileTarget != null)
            {
                return new Vector3(xc.Evaluate(delta),
                                   yc.Evaluate(delta),
                                   zc.Evaluate(delta));
            }

            float f = TimeSource.GetFixedDeltaTime();

            float mn = 50;
            Vector3 m = dir;
            return Position + m * mn * f;
        }

        public void Update()
        {
            if (Vector3.Distance(Position, targetPosition) < 0.1f)
            {
                OnImpact();
            }
            else
                base.Update();
        }
    }
}
