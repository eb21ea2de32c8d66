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
            playerEntity.Behavior.efa = 2.8f;
            // Same efa as the other units, with efb at 1.9 where the lobster uses 2.5.
            playerEntity.Behavior.efb = 1.9f;
            playerEntity.Behavior.eez = NpcProtectInterval;
        }
    }
}
