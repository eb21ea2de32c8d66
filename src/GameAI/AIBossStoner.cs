/*
 * Runs a stone-throwing boss pawn as a set of phases. CheckHpStatus watches the health ratio each
 * frame and calls OnChange when it drops past a threshold. The startup hook also calls OnChange.
 * OnChange plays an animation and loads a one-entry action list. When that animation finishes,
 * OnAnimFinish loads the phase's cycle of named, timed actions. UpdateIdeaTimer counts down the
 * current action, and AdvanceAction steps round the list and sets the next action time on the
 * behavior. Animation events spawn a HugeStoneDamageSpawner from either hand, and the windmill
 * event damages nearby opponents.
 */
using Gameplay;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameAI
{
    public class AIBossStoner : AIPawn, IAnimationPlayer, IIdeaActionOwner
    {
        /// <summary>
        /// Tuning values for the skills. The windmill event squares WindmillDamageRadius for its
        /// distance test: 4 becomes 16.
        /// </summary>
        public class Constant
        {
            public const string HugeStoneEffectURI = "b:effects/effect_shitou.unity3d/E_shijuren_zhendi_01";
            public const string AnimName_Paoxiao = "paoxiao";
            public const string AnimName_Zhuaqi = "zhuaqi_shizhu";

            public const float Radius_ThrowStoneBobm = 2f;
            public const float HugeStoneEffectLongth=2;         // 石头特效的长
            public const float HugeStoneEffectWith = 1;          //石头特效的宽
            public const float HugeStoneEffectDistance=2;       // 石头特效两两之间的距离
            public const int HugeStoneEffectCount = 5;           //石头特效的数量
            public const float HugeStoneEffectInterval = 0.2f;       //石头特效产生的间隔
            public const float WindmillTime=5;                  //风车状态持续的事件
            public const float WindmillMoveSpdFactor=2;         //风车状态下移动速度的倍率
            public const float WindmillDamageInterval=0.5f;       // 风车状态下攻击的间隔
            public const float WindmillDamageRadius=4;           // 风车状态下的攻击半径
            public const float Dist_NormalAttack1 = 2;
            public const float Dist_NormalAttack2 = 2;
        }

        /// <summary>
        /// Static, so every instance shares one prefab name.
        /// </summary>
        static public string prefabName = StringTable.ays(31314);

        /// <summary>
        /// Loaded in InitializeAnimation from the path that CollectPreloadPaths queues. It is
        /// handed to each spawner as a GameObject template.
        /// </summary>
        UnityEngine.Object stoneEffect;
        /// <summary>
        /// Holds the previous frame's HP ratio. The phase change fires only when that previous
        /// ratio was above one table value and the current ratio is at or below another, so the
        /// change is edge-triggered and does not repeat every frame.
        /// </summary>
        private float hpRateStatus = ConstantTable.nif(34370);  // 存储HP百分比，当超过或者低于时会有变化

        /// <summary>
        /// Pairs of an action name and its duration in seconds, indexed by currentIndex. OnChange
        /// and OnAnimFinish replace the whole list rather than appending to it.
        /// </summary>
        private List<KeyValuePair<string, float>> idealActions = new List<KeyValuePair<string, float>>();
        /// <summary>
        /// Phase number, set only by OnChange. It selects the NormalDmg entry and which branch
        /// OnAnimFinish takes.
        /// </summary>
        int curStepIndex = 0;
        public int CurStepIndex { get { return curStepIndex; } }

        private void CheckHpStatus()
        {
            // Returns early when MaxHp is not above the table value, which also keeps the division
            // below from using a zero MaxHp.
            if (UseProperty.MaxHp <= ConstantTable.nif(34126)) return;
            float hpRate = SecureFloat.GetValue(DynProperty.CurHp) / UseProperty.MaxHp;
            if (hpRateStatus > ConstantTable.nif(34130))
            {
                if (hpRate <= ConstantTable.nif(34134))
                {
                    OnChange(ConstantTable.ayn(34138));
                }
            }
            // Stored every frame, so the next comparison sees this frame's ratio.
            hpRateStatus = hpRate;
        }

        public string CurrentActionName
        {
            // Both action properties index the list directly, so reading them while the list is
            // empty or the index is past its end throws.
            get { return idealActions[currentIndex].Key; }
        }

        public float CurrentActionTime
        {
            get { return idealActions[currentIndex].Value; }
        }

        int currentIndex = 0;

        public void AdvanceAction()
        {
            // Modulo wraps the index around the list. For example, with a step of 1 and four
            // entries, index 3 goes to 0. An empty list throws a DivideByZeroException here.
            currentIndex = (currentIndex + ConstantTable.ayn(34142)) % idealActions.Count;

            this.ResetIdea();
        }

        private void Reset()
        {
            // Used after every list replacement, so a new list always starts at the same entry
            // with a fresh timer.
            currentIndex = ConstantTable.ayn(34146);
            this.ResetIdea();
        }

        /// <summary>
        /// Seconds left on the current action, re-armed from the list by ResetIdea.
        /// </summary>
        float _ideaTimer = ConstantTable.nif(34374);

        void ResetIdea()
        {
            _ideaTimer = CurrentActionTime;
            // The same duration becomes an absolute deadline on the behavior (current time plus
            // duration), so the local countdown and the behavior agree on when the action ends.
            playerEntity.Behavior.NextActionTime = TimeSource.GetTime(ConstantTable.ayn(34150) != 0) + _ideaTimer;
        }

        void UpdateIdeaTimer()
        {
            if (_ideaTimer <= 0) return;

            // Entries at index 0 and 1 are never counted down here. Only an explicit AdvanceAction
            // call moves past them, while later entries advance on their own when their time runs
            // out.
            if (currentIndex < 2) return;
            if (currentIndex >= idealActions.Count) return;

            // Counts down by frame time. Reaching zero calls AdvanceAction, which re-arms the
            // timer for the next entry.
            _ideaTimer -= Time.deltaTime;
            if (_ideaTimer <= 0)
            {
                AdvanceAction();           
            }
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.BossStoner;
        }

        protected override string GetHeadBoneName()
        {
            return StringTable.ays(30803);
        }

        protected override void CollectPreloadPaths(List<string> act)
        {
            base.CollectPreloadPaths(act);
            // Queues the stone effect for preloading so that the ObjCache lookup in
            // InitializeAnimation can find it.
            act.Add(StringTable.ays(30826));
        }

        /// <summary>
        /// Found by name in InitializeAnimation. They stay null if no child matches, and the stone
        /// casts read their position.
        /// </summary>
        private Transform rightHandNode;  // 右手球体存放位置
        private Transform leftHandNode;   // 左手球体存放位置

        protected override void InitializeAnimation(Animation _animation)
        {
            base.InitializeAnimation(_animation);
            // AlwaysAnimate keeps the animation and its skill events running while the boss is off
            // screen.
            _animation.cullingType = AnimationCullingType.AlwaysAnimate;
            Transform[] mMeshs = ChildTransforms;
            // Keeps the first match for each hand. The continue stops one transform from filling
            // both slots, and the scan stops once both are set.
            for (int i = ConstantTable.ayn(34174); i < mMeshs.Length; i += ConstantTable.ayn(34178))
            {
                Transform trans = mMeshs[i];

                if (rightHandNode == null)
                {
                    if (trans.name == StringTable.ays(30931))
                    {
                        rightHandNode = trans;
                        continue;
                    }
                }
                if (leftHandNode == null)
                {
                    if (trans.name == StringTable.ays(30964))
                    {
                        leftHandNode = trans;
                        continue;
                    }
                }
                if (rightHandNode != null && leftHandNode != null) break;
            }
            //石头效果
            stoneEffect = ResKit.ObjCache.GetObj(StringTable.ays(30826));
        }
        protected override void ApplyBrainTuning()
        {
            // After the base tuning, overwrites the behavior parameters and ranges with table
            // values.
            base.ApplyBrainTuning();

            playerEntity.Behavior.edn.Param1 = ConstantTable.nif(34182);
            playerEntity.Behavior.edn.Param2 = ConstantTable.nif(34186);
            playerEntity.Behavior.edn.Param3 = ConstantTable.nif(34190);
            playerEntity.Behavior.edn.Param4 = ConstantTable.nif(34194);
            playerEntity.Behavior.edn.Param5 = ConstantTable.nif(34198);
            playerEntity.Behavior.edn.Param6 = ConstantTable.nif(34202);
            playerEntity.Behavior.edn.Param7 = ConstantTable.nif(34206);
            playerEntity.Behavior.AttackRange = ConstantTable.nif(34210);
            playerEntity.Behavior.eey = ConstantTable.nif(34214);
            playerEntity.Behavior.eex = ConstantTable.nif(34218);
            playerEntity.Behavior.eel = ConstantTable.nif(34222);
            playerEntity.Behavior.eem = ConstantTable.nif(34226);
        }

        protected override void OnDeath()
        {
            base.OnDeath();
            // The shared boss death handling runs after the base death logic.
            BossCommon.OnDead();
        }

        #region 属性
        public override float NormalDmg
        {
            get
            {
                // Damage depends on the phase: phase 0, the phase equal to the table value, and
                // any other phase each read a different DamageTable entry.
                if (curStepIndex == 0)
                {
                    return DamageTable[ConstantTable.ayn(34230)];
                }
                else if (curStepIndex == ConstantTable.ayn(34234))
                {
                    return DamageTable[ConstantTable.ayn(34238)];
                }
                return DamageTable[ConstantTable.ayn(34242)];
            }
        }

        public override float SpitDmg
        {
            get
            {
                return DamageTable[ConstantTable.ayn(34246)];
            }
        }
        // 巨石伤害
        public float HugeStoneDmg
        {
            get
            {
                return DamageTable[ConstantTable.ayn(34250)];
            }
        }
        // 风车伤害
        public float WindmillDmg
        {
            get
            {
                return DamageTable[ConstantTable.ayn(34254)];
            }
        }

        #endregion

        public void PlayAnim(string anim)
        {
            // Writes an animation request into the behavior's view state: name, fade time, loop
            // flag and an empty sub name. It also sets the Stat21 flag.
            playerEntity.Behavior.ViewState.AnimRequested = ConstantTable.ayn(34258) != 0;
            playerEntity.Behavior.ViewState.AnimName = anim;
            playerEntity.Behavior.ViewState.AnimFadeTime = ConstantTable.nif(34262);
            playerEntity.Behavior.ViewState.AnimSubName = string.Empty;
            playerEntity.Behavior.ViewState.AnimLoop = ConstantTable.ayn(34266) != 0;
            playerEntity.Status.SetBool(StatId.Stat21, ConstantTable.ayn(34270) != 0);
        }

 

        protected override void StartBornAnimCoroutine(Animation anim)
        {
            // Instead of running a birth animation, enters the opening phase straight away.
            OnChange(ConstantTable.ayn(34274));
        }

        public new void Update()
        {
            // The HP check runs before the timer, so a phase change this frame resets the index
            // and timer before any countdown happens.
            base.Update();
            CheckHpStatus();
            UpdateIdeaTimer();
        }

        //心之所向：是一系列的状态集合
        private void OnChange(int index)
        {
            // Plays the phase-entry animation and loads a placeholder single-action list. The real
            // action cycle is loaded by OnAnimFinish once that animation ends.
            curStepIndex = index;
            PlayAnim(StringTable.ays(29528));
            idealActions.Clear();
            idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(29543), ConstantTable.nif(34278)));
            Reset();
        }

        public bool CanNormalAttack()
        {
            // Only true while the current entry is this one named action. It appears twice in each
            // four-entry cycle.
            return CurrentActionName == StringTable.ays(30997);
        }

        public void OnAnimFinish(string animName)
        {
            // The phase-entry animation finishing chooses the next step. In phase 0 it loads a
            // four-action cycle. In the other listed phase it plays a second animation first and
            // waits with a one-action list.
            if (animName == StringTable.ays(29528))
            {
                //一阶段idle事件
                if (curStepIndex == 0)
                {
                    playerEntity.Behavior.eez = ConstantTable.nif(34282);
                    idealActions.Clear();
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(30997), ConstantTable.nif(34286)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(31042), ConstantTable.nif(34290)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(30997), ConstantTable.nif(34294)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(31093), ConstantTable.nif(34298)));
                    Reset();
                }
                //二阶段idle事件
                else if (curStepIndex == ConstantTable.ayn(34302))
                {
                    PlayAnim(StringTable.ays(31144));
                    idealActions.Clear();
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(29543), ConstantTable.nif(34306)));
                    Reset();
                }
            }
            else if (animName == StringTable.ays(31144))
            {
                // The second animation finishing in that phase loads that phase's four-action
                // cycle, which has its own behavior value.
                if (curStepIndex == ConstantTable.ayn(34310))
                {
                    playerEntity.Behavior.eez = ConstantTable.nif(34314);
                    idealActions.Clear();
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(31171), ConstantTable.nif(34318)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(30997), ConstantTable.nif(34322)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(31218), ConstantTable.nif(34326)));
                    idealActions.Add(new KeyValuePair<string, float>(StringTable.ays(30997), ConstantTable.nif(34330)));
                    Reset();
                }
            }
        }

        // ------------ 动画Event

        // 产生石头(攻击手1)
        public void CastSkillHugeStone1(Vector3 dir)
        {
            // Each cast creates its own host GameObject and spawner, so overlapping casts keep
            // separate hit lists. The spawner destroys its host after the last stone.
            Vector3 startPos = rightHandNode.position;
            // 只要xz方向
            dir.y = ConstantTable.nif(34334);

            GameObject go = new GameObject(StringTable.ays(31269));
            HugeStoneDamageSpawner spawner = go.AddComponent<HugeStoneDamageSpawner>();
            spawner.Begin(this, stoneEffect as GameObject, startPos, dir);

        }

        // 产生石头(攻击手2)
        public void CastSkillHugeStone2(Vector3 dir)
        {
            // Mirrors CastSkillHugeStone1 but starts the row of stones from the left hand.
            Vector3 startPos = leftHandNode.position;
            // 只要xz方向
            dir.y = ConstantTable.nif(34338);

            GameObject go = new GameObject(StringTable.ays(31269));
            HugeStoneDamageSpawner spawner = go.AddComponent<HugeStoneDamageSpawner>();
            spawner.Begin(this, stoneEffect as GameObject, startPos,dir);
        }

        // 施放技能(风车)需要发生的事件
        public void CasstSkillWindmillDamage()
        {
            // Deals one round of damage per call, with no memory of earlier calls, so each
            // animation event that calls it hits the targets again.
            var windmillDmg = this.WindmillDmg;   // 获得风车伤害

            Vector3 bossPos = this.playerEntity.CachedTransform.position;
            // 获得对玩家方造成伤害的目标
            List<GameBase.PawnBase> allTarget = new List<GameBase.PawnBase>();

            foreach (GameBase.PawnBase child in GameFlow.GetLevelData().GetActors<GameBase.PawnBase>())
            {
                if (child == null)
                    continue;
                // Skips teammates, dead pawns and pawns already in their last-shot effect.
                if (child.IsTeammate(this) || child.Dead || child.IsInLastShotEffect)
                    continue;

                Vector3 vec = bossPos - child.Position;
                // 采用距离平放判定
                if (vec.sqrMagnitude > Constant.WindmillDamageRadius * Constant.WindmillDamageRadius)
                    continue;

                allTarget.Add(child);
            }

            // One bullet id covers every target of this event.
            long bulletId = BulletGUID.GenerateBulletGUID();
            foreach (var target in allTarget)
            {
                var _dmg = windmillDmg;
                DamageParam damageParam = DamageParam.Pop();
                // The hit point is this object's Collider transform position, and the push
                // direction is straight up.
                damageParam.SetParam(GetComponent<Collider>().transform.position, UnityEngine.Vector3.up, _dmg, AttackerType.AoeSkill, this, 0, HitBoxPos.LeftHand,
                0, bulletId, 0, 0);
                target.TakeDamage(damageParam);
                // Each DamageParam is taken from a pool and returned once TakeDamage has used it.
                damageParam.PushBack();
            }
        }


    }
}
