/*
 * Defines a spitting AI pawn that moves between jump points placed in the scene. Brain tuning
 * collects every AIJumpPoint present at that moment. The pawn tracks the point it holds and
 * whether it is mid-jump through plain properties that other code reads and writes. On death it
 * releases the held point so another pawn can claim it.
 */
using UnityEngine;
using GameBase;
using LocalGame.Weapon.Projectile;
using LocalGame.Weapon;
using Gameplay;

namespace GameAI
{
    public class AIJumpSpit:AIPawn
    {
        /// <summary>
        /// The prefab name.
        /// </summary>
        public static string prefabName = "ai_jumpspit";

        /// <summary>
        /// 嘴生成位置
        /// </summary>
        public Transform Mouth
        {
            get
            {
                // Mouth reuses the base pawn's namePosition transform as the point where spit is
                // spawned.
                return namePosition;
            }
        }

        /// <summary>
        /// Stays null until ApplyBrainTuning runs, and points created after that call are not
        /// included.
        /// </summary>
        AIJumpPoint[] allJumpPoints;

        public AIJumpPoint[] AllJumpPoint
        {
            get
            {
                return allJumpPoints;
            }
        }

        AIJumpPoint currentPoint;
        public AIJumpPoint CurrentJumpPoint
        {
            get
            {
                return currentPoint;
            }

            set
            {
                currentPoint = value;
            }
        }

        bool isJumpping;
        public bool IsJumpping
        {
            get
            {
                return isJumpping;
            }

            set
            {
                isJumpping = value;
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            // Clearing IsOcupied on death keeps the point from staying reserved by a pawn that can
            // no longer use it.
            if (CurrentJumpPoint != null)
            {
                CurrentJumpPoint.IsOcupied = false; 
            }
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.AI_JUMPSPIT;
        }

        protected override string GetHeadBoneName()
        {
            return "Weapon/SkillBullet/ai_jumpspit_weapon";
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
            playerEntity.Behavior.AttackRange = 2.8f;
            playerEntity.Behavior.eey = 16;
            playerEntity.Behavior.eex = 15;
            
            allJumpPoints = (AIJumpPoint[])GameObject.FindObjectsOfType(typeof(AIJumpPoint));
        }
    }
}
