/*
 * Drives a boss pawn through two phases. When its born animation finishes it roars and starts
 * phase 0, and the first frame its HP ratio falls to one half or below it roars again and starts
 * phase 1. Each roar's finish replaces mActions with that phase's looping list of named actions
 * and durations. Update counts that list down frame by frame, advances through it cyclically and
 * publishes each action's end time to the brain. Skill code calls CastSkillEarthQuake to spawn
 * EarthQuakeBall actors, and CastSkillJumpHit to deal area damage and leave a ground effect that
 * UpdatePoisonEffect turns into per-frame damage until its timer runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using Gameplay;
using LocalGame;
using ResKit;

namespace GameAI
{
    public class AIBossKingkong : AIPawn,IAnimationPlayer,IIdeaActionOwner
    {
        public static string prefabName = "ai/Prefabs/BossKingKong";
        //============ Constant =============
        public class Constant
        {
            /// <summary>
            /// Preloaded in InitializeAnimation so that OpenPoisonEffect can fetch it from the cache
            /// synchronously.
            /// </summary>
            public const string JumpHitPoisonEffect = "b:effects/effect_jingang.unity3d/E_jingang_quan_01";

            public const string AnimName_Paoxiao = "paoxiao";
            //普攻距离
            public const float Dist_NormalAttack1 = 2.0f;
            public const float Dist_NormalAttack2 = 2.0f;

            //跳击命中伤害范围
            public const float Radius_JumpHitDamage = 5.0f;
        }

        //============ Member =============
        UnityEngine.Transform mFootBone;
        UnityEngine.Transform mFireBone;

        /// <summary>
        /// Phase index set by StepInto: 0 after birth, 1 once HP has crossed one half; OnAnimFinish
        /// reads it to pick the action list.
        /// </summary>
        int mStepIdx = 0;
        /// <summary>
        /// Index into mActions of the running action.
        /// </summary>
        int mCurActionIdx = 0;
        /// <summary>
        /// Pairs of action name and duration in seconds; the list must be non-empty before
        /// CurrentActionName or CurrentActionTime is read.
        /// </summary>
        List<KeyValuePair<string, float>> mActions = new List<KeyValuePair<string, float>>();

        //触发脚步链
        float mFootAndHpHold = 1.0f;
        /// <summary>
        /// Seconds left in the current action; UpdateIdeaAction only counts while it is above zero.
        /// </summary>
        float mActionTimeLeft = 0.0f;

        GameObject mPoisonEffectObject = null;
        /// <summary>
        /// Seconds the poison ground effect stays open; UpdatePoisonEffect counts it down.
        /// </summary>
        float mPoisonEffectHold = 0.0f;
        /// <summary>
        /// Fractional poison damage carried between frames so that only whole numbers are dealt.
        /// </summary>
        float mPoisonDmgAccum = 0.0f;
        //============ Property =============
        public UnityEngine.Transform FireBone
        {
            get { return mFireBone; }
        }
        public int CurStepIndex
        {
            get { return mStepIdx; }
        }

        /// <summary>
        /// Fires phase 1 only on the downward crossing: with max HP 1000, a drop from 510 to 490 HP
        /// moves the ratio from 0.51 to 0.49 and calls StepInto(1). Later frames see a previous
        /// ratio of at most 0.5 and do nothing unless HP first climbs back above half. Max HP of
        /// zero or less returns early, which also avoids the division.
        /// </summary>
        void CheckStepTrigger()
        {
            if (UseProperty.MaxHp <= 0)
                return;
            float t = SecureFloat.ToFloat(DynProperty.CurHp) / UseProperty.MaxHp;
            if (mFootAndHpHold > 0.5f && t <= 0.5f)
                StepInto(1);
            mFootAndHpHold = t;
        }

        #region IIdeaActionOwner
        /// <summary>
        /// Both accessors index mActions directly, so they assume the list has already been filled
        /// by StepInto or OnAnimFinish.
        /// </summary>
        public string CurrentActionName { get { return mActions[mCurActionIdx].Key; } }
        public float CurrentActionTime { get { return mActions[mCurActionIdx].Value; } }
        /// <summary>
        /// Moves to the next action and wraps: with four actions, index 3 becomes 0, so a phase's
        /// list repeats until it is replaced.
        /// </summary>
        public void AdvanceAction()
        {
            mCurActionIdx = (mCurActionIdx + 1) % mActions.Count;
            EnterCurrentAction();
        }
        /// <summary>
        /// Restarts a freshly built list at its first action.
        /// </summary>
        void TransferTo()
        {
            mCurActionIdx = 0;
            EnterCurrentAction();
        }
        /// <summary>
        /// Starts the countdown and sets the brain's ActionEndTime to the same absolute moment,
        /// e.g. a 3-second action entered at time 100 ends at 103.
        /// </summary>
        void EnterCurrentAction()
        {
            mActionTimeLeft = CurrentActionTime;
            playerEntity.Brain.ActionEndTime = Time.time + mActionTimeLeft;
        }
        /// <summary>
        /// Runs each frame from Update; a countdown at zero, as before any action is entered, does
        /// nothing, and the bounds check keeps an out-of-range index from being used.
        /// </summary>
        void UpdateIdeaAction()
        {
            if (mActionTimeLeft <= 0.0f) return;

            if (mCurActionIdx >= 0 && mCurActionIdx < mActions.Count)
            {
                mActionTimeLeft -= Time.deltaTime;
                if (mActionTimeLeft <= 0.0f)
                {
                    AdvanceAction();
                }
            }
        }
        #endregion

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.Boss;
        }

        /// <summary>
        /// Fixed movement, sensing and attack tuning applied over the base values; FOV and turn
        /// degree are 360, sight and visible range 5000, and hearing stimulation is set to zero.
        /// </summary>
        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Brain.Movement.MoveSpeed = 3.0f;
            playerEntity.Brain.Movement.MaxTurnSpeed = 180.0f;
            playerEntity.Brain.Movement.CloseCombatRadius = 3.1f;
            playerEntity.Brain.Movement.MaxNavigateElapse = 1.5f;
            playerEntity.Brain.Movement.FOV = 360.0f;
            playerEntity.Brain.Movement.Sight = 5000.0f;
            playerEntity.Brain.Movement.MaxTurnDegree = 360.0f;
            playerEntity.Brain.Hearing.HearStimulateRate = 0.0f;
            playerEntity.Brain.Frequency = 1.5f;
            playerEntity.Brain.Vision.VisibleRange = 5000.0f;
            playerEntity.Brain.NormalAttackRange = 1.5f;
            playerEntity.Brain.MaxMeleeRadius = 2.0f;
            playerEntity.Brain.BlendRange = 2.0f;
        }

        /// <summary>
        /// Besides base death handling, notifies BossCommon and removes any poison effect so its
        /// damage stops with the boss.
        /// </summary>
        protected override void OnDeath()
        {
            base.OnDeath();
            BossCommon.OnDead();
            ClosePoisonEffect();
        }

        /// <summary>
        /// Reports birth as finished unless "born" is playing below 99% of its normalized time, so
        /// a clip that never played or already stopped also counts as ended.
        /// </summary>
        public override bool IsBornAnimEnd(Animation anim,float playTime)
        {
            int isPlaying = anim.IsPlaying("born") && anim["born"].normalizedTime < 0.99f ? 1 : 0;
            return isPlaying == 0;
        }
        /// <summary>
        /// Forces AlwaysAnimate so animation runs even when culled, then finds the foot and fire
        /// bones by exact transform name, stopping once both are found; CastSkillEarthQuake reads
        /// mFootBone and depends on this lookup. The effect download has no callback, so
        /// OpenPoisonEffect skips spawning while it is not yet cached.
        /// </summary>
        protected override void InitializeAnimation(Animation a)
        {
            base.InitializeAnimation(a);
            a.cullingType = AnimationCullingType.AlwaysAnimate;
            foreach (Transform t in ChildTransforms)
            {
                if (mFootBone == null && t.name == "E_wushi_18_finger_index_r_end")
                {//============================ 脚骨骼 =========================
                    mFootBone = t;
                }
                else if (FireBone == null && t.name == "E_wushi_18_finger_pinky_l_end")
                {//============================ 火骨骼 =========================
                    mFireBone = t;
                }
                if (mFootBone != null && FireBone != null)
                    break;
            }
            string[] n = new string[2];
            n[0] = Constant.JumpHitPoisonEffect;
            ObjCache.StartDownload(n, null, null, ObjCache.CacheType.Normal, ABContainer.GetABPathType(ResGroup.Battle), false);
        }
        //=============== 获取角色当前伤害 =================
        public float EarthQuakeDmg
        {
            get { return DamageTable[0]; }
        }
        public float JumpHitDmg
        {
            get { return DamageTable[1]; }
        }
        /// <summary>
        /// Radiation damage is the table's third entry scaled by 1.7, e.g. 10 gives 17; the other
        /// three properties return entries 0, 1 and 3 unchanged.
        /// </summary>
        public override float RadDmg
        {
            get { return DamageTable[2] * 1.7f; }
        }
        public override float BurnDmg
        {
            get { return DamageTable[3]; }
        }
        //========播放动作
        public void PlayAnim(string anim)
        {
            // Requests an immediate switch with zero blend time, no sub-animation name and a
            // priority change, and sets status Stat21.
            playerEntity.Brain.AnimData.bChangeAnim = true;
            playerEntity.Brain.AnimData.mAnimation = anim;
            playerEntity.Brain.AnimData.mAnimBlendTime = 0.0f;
            playerEntity.Brain.AnimData.mAnimSubName = string.Empty;
            playerEntity.Brain.AnimData.bNeedChangePriority = true;
            playerEntity.Status.SetValue(StatId.Stat21, true);
        }
        protected override void OnBornAnimFinished()
        {
            // Birth ends by entering phase 0.
            StepInto(0);
        }

        public void Update()
        {
            // Order matters: the HP check may rebuild the action list before the countdown
            // advances it, and poison damage is applied last.
            base.Update();

            CheckStepTrigger();

            //更新链表驱动
            UpdateIdeaAction();

            UpdatePoisonEffect();
        }

        private void StepInto(int stepIdx)
        {
            // Until the roar's finish reaches OnAnimFinish, only a single 2-second placeholder
            // action from the string table is queued, and it loops on its own.
            mStepIdx = stepIdx;
            PlayAnim(Constant.AnimName_Paoxiao);
            mActions.Clear();
            mActions.Add(new KeyValuePair<string, float>(StringTable.Get(29543), 2.0f));
            TransferTo();
        }

        public bool CanNormalAttack()
        {
            // Normal attacks are allowed only while the current action is one of the "idle"
            // entries.
            return CurrentActionName == "idle";
        }

        public void OnAnimFinish(string animName)
        {
            // Only the roar's completion rebuilds the chain. Phase 0 loops idle 2 s, action 3 s,
            // idle 2 s, action 3 s, 10 s per cycle, with a 3-second skill interval. Phase 1 loops
            // jumphit, FloorJump and jumpAttack_boss_wushi with idles between, 11 s per cycle,
            // with a 2-second interval.
            if (animName == Constant.AnimName_Paoxiao)
            {
                if (mStepIdx == 0)
                {//============================ 第一阶段 脚步链 =========================
                    playerEntity.Brain.SkillInterval = 3.0f;
                    mActions.Clear();
                    //发呆
                    mActions.Add(new KeyValuePair<string, float>("idle", 2.0f));
                    mActions.Add(new KeyValuePair<string, float>(StringTable.Get(29601), 3.0f));
                    mActions.Add(new KeyValuePair<string, float>("idle", 2.0f));
                    mActions.Add(new KeyValuePair<string, float>(StringTable.Get(29634), 3.0f));
                    TransferTo();
                }
                else if (mStepIdx == 1)
                {//============================ 第二阶段 脚步链 =========================
                    playerEntity.Brain.SkillInterval = 2.0f;
                    mActions.Clear();
                    //跳击
                    mActions.Add(new KeyValuePair<string, float>("jumphit", 1.0f));
                    mActions.Add(new KeyValuePair<string, float>("idle", 1.0f));
                    //跳地板
                    mActions.Add(new KeyValuePair<string, float>("FloorJump", 3.0f));
                    mActions.Add(new KeyValuePair<string, float>("idle", 1.0f));
                    //震地
                    mActions.Add(new KeyValuePair<string, float>("jumpAttack_boss_wushi", 3.0f));
                    mActions.Add(new KeyValuePair<string, float>("idle", 2.0f));
                    TransferTo();
                }
            }
        }

        //======== 巨石地震波，mDamageValue_0 
        public void CastSkillEarthQuake(int type,Vector3 dir)
        {
            // The direction is flattened onto the ground plane, and balls start at the boss's x/z
            // just above the foot bone's height.
            dir.y = 0.0f;
            dir.Normalize();
            Vector3 dstpos = this.Position;
            dstpos.y = mFootBone.position.y + 0.1f;
            // Type 1 spawns two balls; any other type spawns one.
            int frameCount = 1;
            if (type == 1)
            {//双向
                frameCount = 2;
            }
            for (int i = 0; i < frameCount; ++i)
            {
                EarthQuakeBall spitball = GameLevel.CreateActor<EarthQuakeBall>(this, dstpos, Quaternion.LookRotation(dir));
                // Integer math gives 0 degrees for the first ball and 180 for the second when two
                // are spawned, so they travel in opposite directions. The rotation comes before
                // SetParams, so each destination is 5 units along its own rotated forward; each
                // ball gets radius 0.1 and a 10-second flight.
                spitball.transform.Rotate(0.0f, i * 360 / frameCount, 0.0f);
                spitball.SetParams(EarthQuakeDmg, 0.1f, dstpos + spitball.transform.forward * 5.0f, 0, 10.0f);
            }
        }

        //======== 跳击命中，伤害无条件生效
        public void CastSkillJumpHit()
        {
            // Hits every living non-teammate pawn whose center distance minus body radius, floored
            // at 0.1, is under 5: a pawn 6 units away with radius 1.5 counts as 4.5 and is hit.
            // All hits share one bullet GUID.
            float jumpDmg = JumpHitDmg;
            if (jumpDmg > 0.0f)
            {
                long nBulletGuid = BulletGUID.GenerateBulletGUID();
                foreach (PawnBase itor in GameLevel.GetActorList<PawnBase>())
                {
                    if (itor == null || itor.Dead) continue;

                    if (itor.IsTeammate(this))
                    {
                        continue;
                    }

                    float distance = Mathf.Max(Vector3.Distance(itor.CenterPosition, Position) - itor.BodyRadius, 0.1f);
                    if (distance < Constant.Radius_JumpHitDamage)
                    {
                        // Each DamageParam is taken from a pool and returned right after
                        // TakeDamage.
                        DamageParam param = DamageParam.Pop();
                        param.SetParam(Position, Vector3.Normalize(itor.Position - Position), jumpDmg, AttackerType.ENEMY
                            , this
                            , 0
                            , (HitBoxPos.HitBoxPos_Body), 0, nBulletGuid);

                        itor.TakeDamage(param);
                        param.PushBack();
                    }
                }
            }
            // The poison effect opens even when jump-hit damage is zero.
            OpenPoisonEffect(this.Position);
        }
        public GameObject PoisonEffectObject { get { return mPoisonEffectObject; } }
        //打开持续伤害
        public void OpenPoisonEffect(Vector3 inPos)
        {
            // Spawns nothing if the effect is not cached yet, but the timer below is still reset.
            UnityEngine.Object tObj = ObjCache.GetObj(Constant.JumpHitPoisonEffect);
            if (tObj != null)
            {
                Vector3 tDstPos = inPos;
                RaycastHit tRayCastHit;
                // Casts a 0.5-radius sphere up to 50 units down against the Default layer and
                // places the effect 0.01 above the hit; without a hit it stays at the given
                // position.
                if (Physics.SphereCast(tDstPos, 0.5f, Vector3.down, out tRayCastHit, 50.0f, 1 << ELayer.Default))
                {
                    tDstPos = tRayCastHit.point + Vector3.up * 0.01f;
                }
                mPoisonEffectObject = UnityEngine.GameObject.Instantiate(tObj, tDstPos, (tObj as GameObject).transform.rotation) as GameObject;
            }
            // The timer takes the value of Radius_JumpHitDamage, so the effect lasts 5 seconds of
            // UpdatePoisonEffect countdown.
            mPoisonEffectHold = Constant.Radius_JumpHitDamage;
        }
        //关闭持续伤害
        public void ClosePoisonEffect()
        {
            if (mPoisonEffectObject != null)
            {
                // Clearing the field after destruction stops UpdatePoisonEffect from dealing
                // further damage.
                GameObject.DestroyImmediate(mPoisonEffectObject);
                mPoisonEffectObject = null;
            }
        }
        //更新伤害兰
        void UpdatePoisonEffect()
        {
            // Once expired, the timer is reset to zero and close is called again each frame, which
            // does nothing after the object is gone.
            if (mPoisonEffectHold >= 0.0f)
            {
                mPoisonEffectHold -= Time.deltaTime;
                if (mPoisonEffectHold <= 0.0f)
                {
                    mPoisonEffectHold = 0.0f;
                    ClosePoisonEffect();
                }
            }

            if (mPoisonEffectObject != null)
            {
                Vector3 pos = mPoisonEffectObject.transform.position;

                long nBulletGuid = BulletGUID.GenerateBulletGUID();
                foreach (PawnBase itor in GameLevel.GetActorList<PawnBase>())
                {
                    if (itor == null || itor.Dead) continue;

                    if (itor.IsTeammate(this))
                    {
                        continue;
                    }

                    // Poison range uses the raw center distance from the effect, without
                    // subtracting body radius.
                    float distance = Vector3.Distance(itor.CenterPosition, pos);
                    if (distance < Constant.Radius_JumpHitDamage)
                    {
                        // Damage per second equals BossAttackerScale, dealt in whole numbers: at
                        // scale 30 and 0.016 s frames, 0.48 builds to 0.96, then 1.44, when 1 is
                        // dealt and 0.44 carried. The accumulator is shared, so each target in
                        // range in a frame adds its own share before flooring.
                        float fDmg = Time.deltaTime * playerEntity.BossAttackerScale();
                        float fTotalDmg = fDmg + mPoisonDmgAccum;
                        float fFloor = Mathf.Floor(fTotalDmg);
                        mPoisonDmgAccum = fTotalDmg - fFloor;

                        DamageParam param = DamageParam.Pop();
                        // The hit origin is the boss's position, while the direction runs from the
                        // effect to the target.
                        param.SetParam(Position, Vector3.Normalize(itor.Position - pos), fFloor, AttackerType.RAD_FIRE
                            , this
                            , 0
                            , (HitBoxPos.HitBoxPos_Body), 0, nBulletGuid);

                        itor.TakeDamage(param);
                        param.PushBack();
                    }
                }
            }
        }
    }
}
