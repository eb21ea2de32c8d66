/*
 * Implements a projectile that flies to a destination over a set time, moving linearly in x/z
 * while its height follows a curve, and sweeping its path each frame for colliders. SetParams
 * fixes damage, radius, destination and duration. Initialize starts the flight clock and downloads
 * the model and impact effect. Update moves the actor until a sweep hit or the end of the flight
 * triggers OnImpact, which spawns the effect, damages non-teammates of the owner in range and
 * destroys the actor. Subclasses change the model and effect paths or override the virtual steps.
 */
using System.Collections.Generic;
using GameBase;
using Gameplay;
using LocalGame;
using ResKit;
using UnityEngine;

namespace GameAI
{
    public class AISpitProjectile : Actor
    {
        /// <summary>
        /// Time.time when the flight began; Update only runs while it is above zero and zeroes it
        /// at impact so the impact happens once.
        /// </summary>
        protected float flightStartTime;
        protected float blastRadius;
        protected float blastDamage;
        protected float flightDuration;
        protected AnimationCurve heightCurve;
        protected Vector3 startPosition;
        protected Vector3 targetPosition;
        protected int sourceItemId;
        protected GameObject modelInstance;
        protected bool faceMoveDirection;
        protected bool sweepForHits;
        protected float arcHeight;
        protected string modelPath;
        protected string impactEffectPath;
        protected bool useSphereCast;
        protected AttackerType attackerKind;

        public AISpitProjectile()
        {
            // Defaults: face the motion, sweep with rays, a 1-unit arc and the enemy attacker
            // type, with model and effect paths from the string table.
            flightStartTime = 0.0f;
            faceMoveDirection = true;
            sweepForHits = true;
            arcHeight = 1.0f;
            modelPath = StringTable.Get(29015);
            impactEffectPath = StringTable.Get(29118);
            useSphereCast = false;
            attackerKind = AttackerType.ENEMY;
        }

        /// <summary>
        /// The height curve starts at the actor's position at call time, peaks arcHeight above it
        /// at half time and ends arcHeight below the destination: from y 0 to y 0 over 2 s with arc
        /// 1, it passes y 1 at 1 s and y -1 at 2 s. Keys are in seconds, matching CalcDstPos.
        /// </summary>
        public virtual void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
        {
            flightDuration = time;
            blastDamage = inDamage;
            blastRadius = inRadius;
            targetPosition = dest;
            sourceItemId = inItemUniqueId;
            Vector3 src = transform.position;
            heightCurve = new AnimationCurve();
            heightCurve.AddKey(0.0f, src.y);
            heightCurve.AddKey(flightDuration * 0.5f, src.y + arcHeight);
            heightCurve.AddKey(flightDuration, dest.y - arcHeight);
        }

        protected virtual void CollectModelPaths(List<string> paths)
        {
            // An empty model path skips the model, but the impact effect path is always requested.
            if (modelPath != string.Empty)
            {
                paths.Add(modelPath);
            }
            paths.Add(impactEffectPath);
        }

        public override void Initialize()
        {
            base.Initialize();
            // CalcDstPos interpolates x/z from the start position recorded here.
            flightStartTime = Time.time;
            startPosition = Position;
            List<string> paths = new List<string>();
            CollectModelPaths(paths);
            ObjCache.StartDownload(paths.ToArray(), OnModelDownloadFinish, null, ObjCache.CacheType.Normal, ABContainer.GetABPathType(ResGroup.Battle), false);
        }

        public virtual void OnModelDownloadFinish()
        {
            // The this == null check catches a Unity object destroyed before the download ended.
            // The mesh is parented to the actor, and its child Light is removed unless
            // PlatformVisualLevel reports a console or Tegra.
            if (this == null)
            {
                return;
            }
            if (modelPath != string.Empty)
            {
                Object model = ObjCache.GetObj(modelPath);
                if (model != null)
                {
                    modelInstance = EngineUtil.CreateMesh(transform, model, false);
                    if (!PlatformVisualLevel.IsConsole && !PlatformVisualLevel.IsTegra)
                    {
                        Light light = modelInstance.GetComponentInChildren<Light>();
                        Object.Destroy(light);
                    }
                }
            }
        }

        /// <summary>
        /// The effect is snapped to the ground and auto-destroyed. Damage then reaches pawns whose
        /// center distance minus body radius, floored at 0.1, is under blastRadius; an owner that
        /// is not a PawnBase is passed as null.
        /// </summary>
        protected virtual void ExplodeAndDamage()
        {
            if (modelInstance != null)
            {
                Object.Destroy(modelInstance);
                modelInstance = null;
            }
            Object effect = ObjCache.GetObj(impactEffectPath);
            if (effect != null)
            {
                Vector3 effectPos = Position;
                RaycastHit groundHit;
                if (Physics.SphereCast(effectPos, 0.5f, Vector3.down, out groundHit, 50.0f, 1 << ELayer.Default))
                {
                    effectPos = groundHit.point + Vector3.up * 0.01f;
                }
                GameObject effectObject = Object.Instantiate(effect, effectPos, (effect as GameObject).transform.rotation) as GameObject;
                EngineUtil.AutoDestroyEffectObj(effectObject);
            }
            if (blastDamage > 0.0f)
            {
                long bulletGuid = BulletGUID.GenerateBulletGUID();
                foreach (PawnBase target in GameLevel.GetActorList<PawnBase>())
                {
                    PawnBase owner = Owner ? Owner as PawnBase : null;
                    if (target == null || target.Dead || target.IsTeammate(owner))
                    {
                        continue;
                    }
                    float distance = Mathf.Max(Vector3.Distance(target.CenterPosition, Position) - target.BodyRadius, 0.1f);
                    if (distance < blastRadius)
                    {
                        DamageParam param = DamageParam.Pop();
                        param.SetParam(Position, Vector3.Normalize(target.Position - Position), blastDamage, attackerKind
                            , owner
                            , sourceItemId
                            , HitBoxPos.HitBoxPos_Body, 0, bulletGuid);
                        target.TakeDamage(param);
                        param.PushBack();
                    }
                }
            }
        }

        protected virtual void OnImpact()
        {
            ExplodeAndDamage();
            Destroy();
        }

        protected virtual bool OnSweepHit(RaycastHit hit, float fCurDirDistance, float fDeltaTime)
        {
            // Colliders carrying a HitBoxFlag of this projectile's own owner are passed through;
            // anything else triggers impact and returns true to stop the sweep.
            HitBoxFlag flag = hit.collider.GetComponent<HitBoxFlag>();
            if (flag != null && flag.Owner == Owner)
            {
                return false;
            }
            OnImpact();
            return true;
        }

        protected virtual Vector3 CalcDstPos()
        {
            // x/z move linearly with progress clamped at 1, while height is read from the curve at
            // elapsed seconds: halfway through a 2 s flight, x/z are midway and y is at the
            // curve's peak.
            float elapsed = Time.time - flightStartTime;
            float progress = elapsed / flightDuration;
            if (progress > 1.0f)
            {
                progress = 1.0f;
            }
            Vector3 pos = startPosition + (targetPosition - startPosition) * progress;
            pos = new Vector3(pos.x, heightCurve.Evaluate(elapsed), pos.z);
            return pos;
        }

        protected virtual int GetHitLayerMask()
        {
            return Physics.DefaultRaycastLayers;
        }

        public void Update()
        {
            float deltaTime = Time.deltaTime;
            // Requires a running flight and a positive frame time, so nothing moves while time is
            // paused.
            if (flightStartTime > 0.0f && deltaTime > 0.0f)
            {
                if (Time.time >= flightStartTime + flightDuration)
                {
                    flightStartTime = 0.0f;
                    OnImpact();
                }
                else
                {
                    Vector3 curPos = transform.position;
                    Vector3 nextPos = CalcDstPos();
                    float moveDistance = Vector3.Distance(curPos, nextPos);
                    Vector3 moveDir = nextPos - curPos;
                    bool blocked = false;
                    if (sweepForHits)
                    {
                        int layerMask = GetHitLayerMask();
                        RaycastHit[] hits = null;
                        if (useSphereCast)
                        {
                            hits = Physics.SphereCastAll(curPos, 0.5f, moveDir.normalized, moveDistance, layerMask);
                        }
                        else
                        {
                            hits = Physics.RaycastAll(curPos, moveDir.normalized, moveDistance, layerMask);
                        }
                        // Hits are sorted with PathBuilder.CompareHitDistance and handled in that
                        // order; the actor's own collider is skipped, and the first hit OnSweepHit
                        // accepts ends the loop and leaves the actor in place this frame.
                        if (hits.Length > 1)
                        {
                            System.Array.Sort<RaycastHit>(hits, PathBuilder.CompareHitDistance);
                        }
                        foreach (RaycastHit hit in hits)
                        {
                            if (hit.collider.gameObject != gameObject)
                            {
                                if (OnSweepHit(hit, moveDistance, deltaTime))
                                {
                                    blocked = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!blocked)
                    {
                        transform.position = nextPos;
                        // Facing changes only for moves longer than 0.01 units, avoiding a
                        // zero-length forward.
                        if (faceMoveDirection && moveDir.sqrMagnitude > 0.0001f)
                        {
                            transform.forward = moveDir.normalized;
                        }
                    }
                }
                // The projectile is removed once its owner reference is null.
                if (Owner == null)
                {
                    Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Throw variants drop the flying model and use another impact effect;
    /// AIBossStonerThrowProjectile repeats these settings, and the grenade variant changes only the
    /// effect.
    /// </summary>
    public class AIThrowProjectile : AISpitProjectile
    {
        public AIThrowProjectile()
        {
            modelPath = string.Empty;
            attackerKind = AttackerType.ENEMY;
            impactEffectPath = StringTable.Get(29225);
        }
    }

    public class AIBossStonerThrowProjectile : AISpitProjectile
    {
        public AIBossStonerThrowProjectile()
        {
            modelPath = string.Empty;
            attackerKind = AttackerType.ENEMY;
            impactEffectPath = StringTable.Get(29225);
        }
    }

    public class AIThrowProjectileGrenade : AIThrowProjectile
    {
        public AIThrowProjectileGrenade()
        {
            impactEffectPath = StringTable.Get(29330);
        }
    }

    internal sealed class AIGrenade : LocalGame.Weapon.Projectile.Grenade
    {
    }
}
