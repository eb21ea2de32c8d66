/*
 * Moves an earthquake ball in three stages: it travels from its spawn point to the destination,
 * holds there, then homes on its owner's x/z at the destination's height. It sweeps with a sphere
 * and deals area damage only on the first PlayerOpaque-layer hit before homing starts. The end of
 * the flight just removes it, with no explosion or impact effect.
 */
using GameBase;
using LocalGame;
using LocalGame.Weapon;
using ResKit;
using UnityEngine;

namespace GameAI
{
    public class EarthQuakeBall : AISpitProjectile
    {
        #region Member
        /// <summary>
        /// 贝塞尔曲线，水平面，作为被x，z
        /// </summary>
        Vector3 mStartPosition;
        AnimationCurve mCurveHorizontalX;
        AnimationCurve mCurveHorizontalZ;
        AnimationCurve mCurveVertical;
        /// <summary>
        /// Seconds after launch at which the travel stage and the hold stage end.
        /// </summary>
        float mStartCurveVerticality;
        float mEndCurveVerticality;
        AIPawn mHitTarget = null;
        /// <summary>
        /// 只会下落一次
        /// </summary>
        int mIsFalled = 0;
        /// <summary>
        /// Set by the first damaging hit or by the start of homing; once true, later hits deal
        /// nothing.
        /// </summary>
        bool mIsCanFall = false;
        Vector3 HoverPos;
        /// <summary>
        /// Velocity state that SmoothDamp keeps between frames.
        /// </summary>
        Vector3 mVel = Vector3.zero;
        #endregion
        #region Init
        public EarthQuakeBall()
        {
            faceMoveDirection = false;

            modelPath = "effects/wanfa_tujianzai_01.unity3d/wanfa_tujianzai_01";
        }

        public override void Initialize()
        {
            // Adds a sphere collider, switches to the IgnoreRaycast layer and turns on sphere
            // sweeps.
            base.Initialize();
            SphereCollider collider = gameObject.AddComponent<SphereCollider>();
            EngineUtil.ChangeLayer(gameObject, ELayer.IgnoreRaycast);
            this.useSphereCast = true;
        }

        public override void OnModelDownloadFinish()
        {
            // Places the model one unit below the ball and moves the actor to the
            // IgnoreRaycastBlockPlayer layer.
            base.OnModelDownloadFinish();
            if (modelInstance != null)
            {
                modelInstance.transform.localPosition = Vector3.down;
            }
            EngineUtil.ChangeLayer(gameObject, ELayer.IgnoreRaycastBlockPlayer);
        }
        #endregion
        #region Function

        protected override void OnImpact()
        {
            // Time-up removes the ball without calling ExplodeAndDamage.
            Destroy();
        }

        protected override bool OnSweepHit(RaycastHit hit, float fCurDirDistance, float fDeltaTime)
        {
            // Returning true blocks movement for that frame; colliders on other layers are swept
            // through.
            if (hit.collider.gameObject.layer == ELayer.PlayerOpaque)
            {
                if (!mIsCanFall)
                {
                    mIsCanFall = true;
                    ExplodeAndDamage();
                    return true;
                }
            }
            return false;
        }

        protected override void ExplodeAndDamage()
        {
            // Same area damage as the base, but with no model removal or impact effect.
            if (blastDamage > 0)
            {
                long nBulletGuid = BulletGUID.GenerateBulletGUID();
                foreach (PawnBase itor in GameLevel.GetActorList<PawnBase>())
                {
                    PawnBase owner = Owner ? Owner as PawnBase : null;

                    if (itor == null || itor.Dead)
                    {
                        continue;
                    }

                    if (itor.IsTeammate(owner)) continue;

                    float distance = Mathf.Max(Vector3.Distance(itor.CenterPosition, Position) - itor.BodyRadius, 0.1f);
                    if (distance < blastRadius)
                    {
                        DamageParam param = DamageParam.Pop();
                        param.SetParam(Position, Vector3.Normalize(itor.Position - Position), blastDamage, attackerKind
                            , owner
                            , sourceItemId
                            , HitBoxPos.HitBoxPos_Body, 0, nBulletGuid);
                        itor.TakeDamage(param);
                        param.PushBack();
                    }
                }
            }
        }
        #endregion

        #region Function
        public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId,float time)
        {
            // With the 10-second flight the boss gives, travel ends at (10 - 6.5) / 2 = 1.75 s and
            // the hold ends at 1.75 + 6.5 = 8.25 s. Curves are keyed from the actor's position at
            // call time to dest.
            base.SetParams(inDamage, inRadius, dest, inItemUniqueId,time);
            float t1 = 6.5f;
            mStartCurveVerticality = (time - t1) / 2.0f;
            mEndCurveVerticality = mStartCurveVerticality + t1;
            mCurveHorizontalX = new AnimationCurve();
            mCurveHorizontalZ = new AnimationCurve();
            mCurveVertical = new AnimationCurve();

            Vector3 src = this.Position;
            mCurveHorizontalX.AddKey(0.0f, src.x);
            mCurveHorizontalZ.AddKey(0.0f, src.z);
            mCurveVertical.AddKey(0.0f, src.y);

            mCurveHorizontalX.AddKey(mStartCurveVerticality, dest.x);
            mCurveHorizontalZ.AddKey(mStartCurveVerticality, dest.z);
            mCurveVertical.AddKey(mStartCurveVerticality, dest.y);

            mIsFalled = 0;
            mIsCanFall = false;
        }
        //计算位置
        protected override Vector3 CalcDstPos()
        {
            float t = Time.time - flightStartTime;
            if (t < mEndCurveVerticality)
            {
                // Before the hold ends, time is clamped to the end of travel, so the ball sits at
                // the destination.
                if (t > mStartCurveVerticality)
                {//超过辅助点时间
                    t = mStartCurveVerticality;
                }
                HoverPos = new Vector3(mCurveHorizontalX.Evaluate(t), mCurveVertical.Evaluate(t), mCurveHorizontalZ.Evaluate(t));
                return HoverPos;
            }
            // The first homing frame also sets mIsCanFall, which ends further damage.
            if (mIsFalled == 0)
            {
                mIsFalled = 1;
                mIsCanFall = true;
            }
            float t2 = flightDuration - t;

            // Homes on the caster's current x/z, kept at the target's height. Once the caster is
            // gone the ball holds its place, and Update removes it.
            if (Owner == null)
                return HoverPos;
            Vector3 tlocation = Owner.Position;
            tlocation.y = targetPosition.y;
            // SmoothDamp's smooth time is the flight time left, with speed capped at 20; in the
            // last 0.1 s the ball stops moving.
            if (t2 > 0.1f)
                HoverPos = Vector3.SmoothDamp(HoverPos, tlocation, ref mVel, t2, 20.0f, Time.deltaTime);

            return HoverPos;
        }
        #endregion
    }
}
