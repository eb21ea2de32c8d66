/*
 * A boss missile that drops vertically onto a target point from 50 units above, taking the given
 * flight time, and explodes on its first sweep hit. Its explosion snaps the effect to the ground
 * below and damages every living AIPawn within the blast radius, measured to each body's surface.
 * The executed and alreadyDestroyed flags keep OnImpact and OnDestroy from exploding or destroying
 * twice.
 */
using System;
using UnityEngine;

using GameBase;
using Gameplay;

namespace GameAI
{
    public class BossWormMissileRain : AISpitProjectile
    {
        public BossWormMissileRain()
        {
            useSphereCast = ConstantTable.ayn(35018) != 0;
            faceMoveDirection = ConstantTable.ayn(35022) != 0;
            modelPath = StringTable.ays(32893);
            impactEffectPath = "boss.effect_01_exp";
        }

        Vector3 forceDir;
        AnimationCurve curveX;
        AnimationCurve curveY;
        AnimationCurve curveZ;

        public override void Initialize()
        {
            base.Initialize();
            gameObject.AddComponent<SphereCollider>();
            EngineUtil.ChangeLayer(gameObject, ELayer.IgnoreRaycast);
        }

        bool executed = false;
        bool alreadyDestroyed = false;
        public void OnDestroy()
        {
            alreadyDestroyed = true;
            if (!executed)
            {
                OnImpact();
            }
        }

        protected override void OnImpact()
        {
            executed = true;
            ExplodeAndDamage();
            if (!alreadyDestroyed)
            {
                alreadyDestroyed = true;
                Destroy();
            }
        }

        public override void OnModelDownloadFinish()
        {
            // Unity's overloaded equality makes this true when the component has already been
            // destroyed, for example if the model finishes loading after the missile is gone.
            if (this == null)
                return;
            base.OnModelDownloadFinish();
            if (modelInstance != null)
            {
                modelInstance.transform.localPosition = Vector3.zero;
            }
            EngineUtil.ChangeLayer(gameObject, ELayer.HitBox);
        }

        protected override int GetHitLayerMask()
        {
            return ELayerMask.AIShootLayers;
        }

        protected override bool OnSweepHit(RaycastHit info, float stepDist, float distLeft)
        {
            // Any hit on the mask from GetHitLayerMask ends the flight; nothing is filtered here.
            OnImpact();
            return true;
        }

        public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
        {
            base.SetParams(inDamage, inRadius, dest, inItemUniqueId, time);

            curveX = new AnimationCurve();
            curveY = new AnimationCurve();
            curveZ = new AnimationCurve();
            // x and z are the same at both keys, so only the height changes: it goes from dest.y +
            // 50 at time 0 down to dest.y at time.
            curveX.AddKey(0, dest.x);
            curveY.AddKey(0, dest.y + 50);
            curveZ.AddKey(0, dest.z);

            curveX.AddKey(time, dest.x);
            curveY.AddKey(time, dest.y);
            curveZ.AddKey(time, dest.z);
            targetPosition = dest;
        }

        protected override Vector3 CalcDstPos()
        {
            float realtime = Time.time - flightStartTime;
            // Once realtime passes the last key, the curves hold their end values, so the missile
            // stays at dest until a sweep hit.
            var pos = new Vector3(curveX.Evaluate(realtime), curveY.Evaluate(realtime), curveZ.Evaluate(realtime));
            return pos;
        }

        protected override void ExplodeAndDamage()
        {
            if (modelInstance != null)
            {
                // The model is removed first so that only the impact effect is left on screen.
                GameObject.Destroy(modelInstance);
                modelInstance = null;
            }
            var asset = ResKit.ObjCache.GetObj(impactEffectPath);
            if (asset != null)
            {
                var pos = Position;
                RaycastHit groundHit;
                // A sphere of radius 1 is cast up to 10 units straight down against the default
                // layer, and the effect is placed 0.1 above the hit point. If nothing is within
                // reach, the effect appears at the missile's own position.
                if (Physics.SphereCast(pos, 1, Vector3.down, out groundHit, 10, ELayerMask.DefaultOnly))
                {
                    pos = groundHit.point + Vector3.up * 0.1f;
                }
                GameObject obj = (GameObject)GameObject.Instantiate(asset, pos, ((GameObject)asset).transform.rotation);
                EngineUtil.AutoDestroyEffectObj(obj);
            }
            asset = null;

            // Damage is applied only when blastDamage is greater than 1.
            if (blastDamage > 1)
            {
                // Every pawn hit by this blast shares one bullet GUID.
                var burstIdx = BulletGUID.GenerateBulletGUID();
                foreach (var component in GameLevel.GetActors<AIPawn>())
                {
                    if (component == null || component.Dead)
                        continue;

                    // Distance is taken to the body's surface and clamped at 0; a centre 5 units
                    // away with BodyRadius 2 gives 3, which is a hit when blastRadius is above 3.
                    var distance = Mathf.Max(Vector3.Distance(component.CenterPosition, Position) - component.BodyRadius, 0);

                    if (distance < blastRadius)
                    {
                        // The parameter object comes from a pool and goes back to it after each
                        // TakeDamage call.
                        var param = DamageParam.Pop();
                        param.SetParam(this.Position, Vector3.Normalize(component.Position - this.Position), blastDamage, this.attackerKind, null, this.sourceItemId, HitBoxPos.BodyPart, ConstantTable.ayn(35006), burstIdx, 1, 0);
                        component.TakeDamage(param);
                        param.PushBack();
                    }
                }
            }
        }
    }
}
