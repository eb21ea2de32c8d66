/*
 * Implements a first-level dragon boss that can turn berserk and now and then play a rage
 * animation. Animation setup loops the rage clip and starts CheckSkill. Every five seconds,
 * CheckSkill looks at whether the dragon has no target or its living target is out of range. If
 * so, it either requests the rage animation or pauses navigation for a second through StayIdle.
 * Update latches the berserk flag once health drops below half.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// Aidragon.
    /// </summary>
    public class AIdragonLv1 : AIdragon, ICastSkillIndicator
    {
        private bool isBerserkState = false;  //是否狂暴

        public bool IsBerserkState {
            get {
                return isBerserkState;
            }
            protected set {
                isBerserkState = value;
            }
        }

        public string RageAnim {
            get {
                return "stand_rage";
            }
        }
        protected override ItemKind GetMoveMode()
        {
            return ItemKind.AI_DRAGON_LV1;
        }
        bool isSkillState = false;

        public bool IsSkillState {
            get {
                return isSkillState;
            }
            set {
                isSkillState = value;
            }
        }

        public bool IsCastingSkill ()
        {
            return IsSkillState;
        }

#region Animation
        protected override void InitializeAnimation (Animation animation)
        {
            base.InitializeAnimation (animation);
            animation[RageAnim].wrapMode = WrapMode.Loop;
            StartCoroutine (CheckSkill ());
        }


#endregion
        //1秒钟的站立检测
        public IEnumerator StayIdle(){
            // Disabling the NavAgent for one second halts movement, and CheckSkill skips its
            // checks while the agent is disabled.
            NavAgent.enabled = false;
            yield return new WaitForSeconds (1.0f);
            NavAgent.enabled = true;
        }
        /// <summary>
        /// Requests a one-shot animation through the behaviour's view state, with duribleTimes used
        /// as the fade time; it also clears Stat21, which CheckSkill reads before acting.
        /// </summary>
        void ChangeFsmState(string skillName,string messageName, float duribleTimes){
            playerEntity.Behavior.ViewState.AnimRequested = true;
            playerEntity.Behavior.ViewState.AnimName = skillName;
            playerEntity.Behavior.ViewState.AnimFadeTime = duribleTimes;
            playerEntity.Behavior.ViewState.AnimSubName = messageName;
            playerEntity.Behavior.ViewState.AnimLoop = false;
            playerEntity.Status.SetBool (StatId.Stat21, false);
        }

        //每隔一段时间做里面调用技能动作
        IEnumerator CheckSkill(){
            while (true) {
                yield return new WaitForSeconds (5f);
                // A missing entity or a disabled agent, as during StayIdle, only skips this tick,
                // while death ends the loop for good.
                if (playerEntity == null || NavAgent == null || !NavAgent.enabled)
                    continue;
                if (Dead)
                    yield break;
                if (playerEntity.Status.GetBoolOrDefault (StatId.Stat21, false))
                    continue;

                bool shouldRage = false;
                if (playerEntity.Behavior.Target == null) {
                    shouldRage = true;
                } else if (playerEntity.Behavior.Target.ObjectDrived != null) {
                    if (!playerEntity.Behavior.Target.ObjectDrived.Dead) {
                        // Range example: if eex is 15, the target must be at least 16 units away
                        // to count as out of reach.
                        shouldRage = playerEntity.Behavior.Target.ObjectDrived.GetDistanceTo (this) >= playerEntity.Behavior.eex + 1.0f;
                    }
                }

                if (shouldRage) {
                    float percentage = UnityEngine.Random.Range (0, 1.0f);
                    // About one qualifying tick in a thousand requests the rage clip; the rest
                    // restart StayIdle, stopping any running copy first so pauses do not stack.
                    if (percentage < 0.001f) {
                        ChangeFsmState (RageAnim, string.Empty, 10);
                    } else {
                        StopCoroutine ("StayIdle");
                        StartCoroutine ("StayIdle");
                    }
                }
            }

        }

        public void Update()
        {
            base.Update ();

            if (!isBerserkState) {
                // Latched once: with MaxHealth 1000 the flag turns on below 500 and is never
                // cleared here.
                if (Health < MaxHealth * 0.5f) {
                    isBerserkState = true;
                }
            }
             
        }
    }
}
