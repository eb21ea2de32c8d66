/*
 * Defines an insect pawn whose special actions come from a half-second AttackLoop, started in
 * ApplyBrainTuning after the brain settings are tuned. On each tick the loop picks among the born
 * skill, the atk02 skill, setting Stat31 or restarting updateAttackCoroutine. It decides by the
 * insect's health, its distance to the local player and whether a monster stands close to the
 * player. CastSkill writes an animation request into the behavior view state and sets Stat21, and
 * AttackLoop skips its turn while Stat21 is set, so no further skill is requested until that flag
 * is cleared. Update watches atk02 and plays a recover effect each time that animation starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
    public class AIsmartInsect : AIPawn
    {
        /// <summary>
        /// Records whether atk02 was playing at the last Update, so the effect fires only when the
        /// animation starts.
        /// </summary>
        private bool isAttackPlaying;

        public AIsmartInsect()
        {
        }

        public static string prefabName = "aiSmartInsect";

        override protected ItemKind GetMoveMode()
        {
            return ItemKind.Monster23;
        }

        override protected void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Behavior.AttackRange = 1.5F;
            playerEntity.Behavior.eez = 1.25F;
            // ClampForever holds both attack clips on their last frame instead of letting them
            // end.
            playerEntity.CachedAnim["atk02"].wrapMode = WrapMode.ClampForever;
            playerEntity.CachedAnim["atk"].wrapMode = WrapMode.ClampForever;
            StartCoroutine(AttackLoop());
        }

        /// <summary>
        /// Halts navigation for two seconds, and while the agent is disabled AttackLoop skips every
        /// tick.
        /// </summary>
        public IEnumerator StayIdle()
        {
            NavAgent.enabled = false;
            yield return new WaitForSeconds(2f);
            NavAgent.enabled = true;
        }

        private IEnumerator AttackLoop()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                // A tick is skipped while the entity or agent is missing or the agent is disabled.
                if (playerEntity == null || NavAgent == null || !NavAgent.enabled)
                {
                    continue;
                }
                if (playerEntity.Status.GetBoolOrDefault(StatId.Stat21, false))
                {
                    continue;
                }
                // Below a quarter of MaxHealth, for example under 25 of 100, born is cast on about
                // 14% of ticks ((0.15 - 0.01) / 0.99). Otherwise atk02 is cast with run as its
                // follow-up animation.
                if (((float)Health) < ((float)MaxHealth) * 0.25f)
                {
                    if (UnityEngine.Random.Range(0.01f, 1f) < 0.15f)
                    {
                        CastSkill("born", string.Empty, 1f);
                    }
                    else
                    {
                        CastSkill("atk02", "run", 1f);
                    }
                }
                else
                {
                    PlayerController player = PlayerController.TheController;
                    float distance = Vector3.Distance(player.Position, Position);
                    // Within 10 units of the player, the choice depends on whether any monster
                    // pawn is within 2 units of the player.
                    if (distance < 10f)
                    {
                        bool monsterNearby = false;
                        foreach (AIPawn pawn in GameLevel.GetActors<AIPawn>())
                        {
                            if (AITypeTools.IsMonster(pawn.AIType))
                            {
                                if (Vector3.Distance(player.Position, pawn.Position) < 2f)
                                {
                                    monsterNearby = true;
                                    break;
                                }
                            }
                        }
                        if (!monsterNearby)
                        {
                            // With no monster near the player, born is cast on about 39% of ticks
                            // ((0.4 - 0.01) / 0.99), and otherwise nothing happens.
                            if (UnityEngine.Random.Range(0.01f, 1f) < 0.4f)
                            {
                                CastSkill("born", string.Empty, 1f);
                            }
                        }
                        else
                        {
                            // With a monster near the player, born is cast on about 19% of ticks.
                            // Otherwise updateAttackCoroutine is stopped by name and started
                            // again.
                            if (UnityEngine.Random.Range(0.01f, 1f) < 0.2f)
                            {
                                CastSkill("born", string.Empty, 1f);
                            }
                            else
                            {
                                StopCoroutine("updateAttackCoroutine");
                                StartCoroutine("updateAttackCoroutine");
                            }
                        }
                    }
                    else
                    {
                        // Between 10 and 15 units a single roll decides: below 0.1 (about 9%) sets
                        // Stat31 if it is unset, and 0.1 to 0.3 (about 20%) casts born. Beyond 15
                        // units nothing happens.
                        if (distance < 15f)
                        {
                            float roll = UnityEngine.Random.Range(0.01f, 1f);
                            if (roll < 0.1f)
                            {
                                if (playerEntity.Status.GetBoolOrDefault(StatId.Stat31, false) == false)
                                {
                                    playerEntity.Status.SetBool(StatId.Stat31, true);
                                }
                            }
                            else
                            {
                                if (roll < 0.3f)
                                {
                                    CastSkill("born", string.Empty, 1f);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CastSkill(string anim, string nextAnim, float rate)
        {
            // AnimLoop is always true, and AnimFadeTime receives the rate argument, which is 1 at
            // every call here.
            playerEntity.Behavior.ViewState.AnimRequested = true;
            playerEntity.Behavior.ViewState.AnimName = anim;
            playerEntity.Behavior.ViewState.AnimFadeTime = rate;
            playerEntity.Behavior.ViewState.AnimSubName = nextAnim;
            playerEntity.Behavior.ViewState.AnimLoop = true;
            // Once Stat21 is set, AttackLoop skips its ticks until the flag is cleared.
            playerEntity.Status.SetBool(StatId.Stat21, true);
        }

        private void PlayRecoverEffect()
        {
            // Nothing is spawned when the cached object is missing. Otherwise the instance is
            // placed at the pawn and handed to AutoDestroyEffectObj.
            UnityEngine.Object obj = ResKit.ObjCache.GetObj("FX_Boss4SentryRecoverEye");
            if (null != obj)
            {
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(obj);
                gameObject.transform.position = Position;
                EngineUtil.AutoDestroyEffectObj(gameObject);
            }
        }

        public void Update()
        {
            base.Update();
            if (false == Dead)
            {
                if (null != playerEntity && null != playerEntity.CachedAnim)
                {
                    bool flag = playerEntity.CachedAnim.IsPlaying("atk02");
                    // Acts only when the playing state changes, and plays the effect only on the
                    // change to playing.
                    if (isAttackPlaying != flag)
                    {
                        isAttackPlaying = flag;
                        if (flag)
                        {
                            PlayRecoverEffect();
                        }
                    }
                }
            }
        }
    }
}
