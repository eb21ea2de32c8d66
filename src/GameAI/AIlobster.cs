/*
 * Implements a lobster AI pawn with a skill-state flag and a one-time wounded mode. Brain tuning
 * sets aim parameters, ranges and edw.ehj to zero, then at once requests the stand_rage clip.
 * Update watches health. Once health falls below a tenth of the maximum, it cuts run speed and
 * raises edw.ehj to 100.
 */
using UnityEngine;
using GameBase;
using LocalGame.Weapon.Projectile;
using LocalGame.Weapon;
using Gameplay;

namespace GameAI
{
    /// <summary>
    ///AIlobster 龙虾怪
    ///which is a type of ai
    /// </summary>
    public class AIlobster : AIPawn, ICastSkillIndicator ,ICastSkillControl
    {
        /// <summary>
        /// The prefab name.
        /// </summary>
        public static string prefabName = "ai_lobster";

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.AI_LOBSTER;
        }

        bool isCastSkill = false;

        bool isSevereHurt = false;

        public bool IsSevereHurt
        {
            get
            {
                return isSevereHurt;
            }

            set
            {
                isSevereHurt = value;
            }
        }

        /// <summary>
        /// Whatever calls SetSkillState decides what IsCastingSkill reports.
        /// </summary>
        public void SetSkillState(bool isSkill)
        {
            isCastSkill = isSkill;
        }

        public bool IsCastingSkill()
        {
            return isCastSkill;
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Behavior.edn.Param1 = -35;
            playerEntity.Behavior.edn.Param2 = 35;
            playerEntity.Behavior.edn.Param3 = -35;
            playerEntity.Behavior.edn.Param4 = 35;
            playerEntity.Behavior.edn.Param5 = 135;
            playerEntity.Behavior.edn.Param6 = 145;
            playerEntity.Behavior.edn.Param7 = -35;
            playerEntity.Behavior.edw.ehj = 0.0f;
            playerEntity.Behavior.AttackRange = 2.8f;
            playerEntity.Behavior.stoppingDistance = 2.5f;
            // eez takes NpcProtectInterval, the same value AImeleer uses.
            playerEntity.Behavior.eez = NpcProtectInterval;

            PlayAnim("stand_rage");
        }



        /// <summary>
        /// Requests a non-looping clip with a 0.01 fade, which is nearly an instant cut, and clears
        /// Stat21 as well.
        /// </summary>
        public void PlayAnim(string anim)
        {
            playerEntity.Behavior.ViewState.AnimRequested = true;
            playerEntity.Behavior.ViewState.AnimName = anim;
            playerEntity.Behavior.ViewState.AnimFadeTime = 0.01f;
            playerEntity.Behavior.ViewState.AnimSubName = string.Empty;
            playerEntity.Behavior.ViewState.AnimLoop = false;
            playerEntity.Status.SetBool (StatId.Stat21, false);
        }

        public void Update ()
        {
            base.Update ();
            if (IsSevereHurt == false)
            {
                // Runs once: with MaxHealth 2000 it triggers below 200 and sets run speed to a
                // third of BaseSpeed, and the flag stops it repeating.
                if(Health < MaxHealth * 0.1f)
                {
                    playerEntity.Behavior.Speeds.RunSpeed = (UseProperty.BaseSpeed / 3);
                    playerEntity.Behavior.edw.ehj = 100.0f;
                    IsSevereHurt = true;
                }
            }
        }
    }
}
