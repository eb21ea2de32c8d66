using UnityEngine;
using GameBase;
using LocalGame.Weapon.Projectile;
using LocalGame.Weapon;
using Gameplay;

namespace GameAI
{
    /// <summary>
    ///AI近战兵
    /// </summary>
    public class AImeleer : AIPawn
    {
        /// <summary>
        /// The prefab name.
        /// </summary>
        public static string prefabName = "ai_meleer";

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.AI_GENERIC;
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Behavior.AttackRange = 2.8f;
            // Same AttackRange as the other units, with stoppingDistance at 1.9 where the lobster uses 2.5.
            playerEntity.Behavior.stoppingDistance = 1.9f;
            playerEntity.Behavior.eez = NpcProtectInterval;
        }
    }
}
