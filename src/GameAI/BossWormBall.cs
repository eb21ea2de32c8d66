/*
 * A boss projectile that first follows keyed curves toward a point level with the player, then
 * keeps flying straight along its launch direction while spinning. SetParams builds the curves and
 * the direction, CalcDstPos reads them each step, and OnSweepHit decides when the flight ends. The
 * ball also carries a damageable core whose HP is set one frame after Initialize. The executed and
 * alreadyDestroyed flags let OnImpact and OnDestroy call each other without exploding or
 * destroying twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameBase;
using Gameplay;

namespace GameAI
{
    public class BossWormBall : AISpitProjectile
    {
        public BossWormBall()
        {
            rotateRate = ConstantTable.nif(34926);
            faceMoveDirection = ConstantTable.ayn(34930) != 0;
            modelPath = StringTable.ays(32804);
            impactEffectPath = "boss.boss_ball_exp";
        }

        public float rotateRate;
        Vector3 forceDir;
        AnimationCurve curveX;
        AnimationCurve curveY;
        AnimationCurve curveZ;
        float curveEndTime;
        float speed = 20;
        AttackalbeObjEmpty coreObj;

        public override void Initialize()
        {
            base.Initialize();
            // The added core component is what lets the ball itself take damage; its max HP is
            // only filled in later by DelayInit.
            coreObj = gameObject.AddComponent<AttackalbeObjEmpty>();
            gameObject.AddComponent<SphereCollider>();
            // The ball stays on IgnoreRaycast until its model has loaded, when
            // OnModelDownloadFinish moves it to HitBox.
            EngineUtil.ChangeLayer(gameObject, ELayer.IgnoreRaycast);
            StartCoroutine(DelayInit());
        }

        IEnumerator DelayInit()
        {
            // Waits one frame before reading the owning boss, which is cast from Owner; half the
            // boss's max health becomes the ball's HP.
            yield return new WaitForEndOfFrame();
            var boss = Owner as BossWorm;
            coreObj.SetMaxHP(boss.MaxHealth / 2.0f);
        }

        bool executed = false;
        bool alreadyDestroyed = false;

        public void OnDestroy()
        {
            // Setting this before OnImpact runs stops OnImpact from calling Destroy on an object
            // that is already being destroyed, while a ball destroyed without an impact still
            // explodes exactly once.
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
            base.OnModelDownloadFinish();
            if (modelInstance != null)
                modelInstance.transform.localPosition = Vector3.zero;
            EngineUtil.ChangeLayer(gameObject, ELayer.HitBox);
        }

        protected override bool OnSweepHit(RaycastHit info, float stepDist, float distLeft)
        {
            // Touching anything on the HitBox layer sets the ball off at once.
            if (info.collider.gameObject.layer == ELayer.HitBox)
            {
                OnImpact();
                return true;
            }

            // On layer 0 only steep faces stop the ball: a wall with normal (1,0,0) gives |y| = 0,
            // which is under 0.5 and sets it off, while a floor with normal (0,1,0) gives 1, so
            // the sweep returns false and the ball flies on.
            if (info.collider.gameObject.layer == 0)
            {
                var angle = Mathf.Abs(info.normal.y);
                if (angle < 0.5f)
                {
                    OnImpact();
                    return true;
                }
            }

            return false;
        }

        public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
        {
            var pawn = PlayerController.TheController.MyPawn;
            var fwd = dest;
            var org = Position;
            // The aim point is raised to one unit above the player's pawn, and forceDir is the
            // flat horizontal direction from the start to it.
            fwd.y = pawn.Position.y + 1;
            forceDir = (fwd - new Vector3(org.x, fwd.y, org.z)).normalized;
            base.SetParams(inDamage, inRadius, fwd, inItemUniqueId, time);

            curveX = new AnimationCurve();
            curveY = new AnimationCurve();
            curveZ = new AnimationCurve();
            var startPos = Position;
            curveX.AddKey(0, startPos.x);
            curveY.AddKey(0, startPos.y);
            curveZ.AddKey(0, startPos.z);

            // The curved part takes 1/2.5 of the given time; for example, time 5 gives 2 seconds
            // on the curves.
            curveEndTime = time / 2.5f;
            curveX.AddKey(curveEndTime, fwd.x);
            curveY.AddKey(curveEndTime, fwd.y);
            curveZ.AddKey(curveEndTime, fwd.z);
            // targetPosition keeps the caller's dest, while the curves end at the raised point.
            targetPosition = dest;
            Transform.forward = forceDir;
        }

        protected override Vector3 CalcDstPos()
        {
            float realtime = Time.time - flightStartTime;
            if (realtime < curveEndTime)
            {
                return new Vector3(curveX.Evaluate(realtime), curveY.Evaluate(realtime), curveZ.Evaluate(realtime));
            }
            else
            {
                // Past curveEndTime the ball moves in a straight line at speed times the frame
                // delta, so it carries on past the curve's end until a sweep hit stops it.
                var distRate = TimeSource.GetDeltaTime(ConstantTable.ayn(34910) != 0);
                var dist = forceDir;
                return Position + dist * speed * distRate;
            }
        }

        public void Update()
        {
            float value = TimeSource.GetDeltaTime(ConstantTable.ayn(34914) != 0);
            // The model spins about its local right axis at rotateRate degrees per unit of delta
            // time.
            Transform.Rotate(Vector3.right, value * rotateRate, Space.Self);
            base.Update();
        }
    }
}
