/*
 * Defines the throw monster family: AIthrow sets its head bone, move mode, renderer-based
 * animation culling and brain tuning, and its subclasses extend it. AIthrowBoss broadcasts
 * BossCommon.OnDead after the base death handling. AIthrowGrenade switches to another move mode
 * and changes its tuning, including a faster walk.
 */
using UnityEngine;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// 甩怪
    /// </summary>
    public class AIthrow : AIPawn
    {
        public AIthrow()
        {
        }

        /// <summary>
        /// new hides an inherited prefabName, and the value is aiSpit, the same prefab name AIspit
        /// uses.
        /// </summary>
        new public static string prefabName = "aiSpit";

        override protected ItemKind GetMoveMode()
        {
            return ItemKind.Monster20;
        }

        override protected string GetHeadBoneName()
        {
            return "aiThrowStone";
        }

        override protected void InitializeAnimation(Animation animation)
        {
            base.InitializeAnimation(animation);
            // BasedOnRenderers stops the animation while its renderers are not visible. It is set
            // after the base call so this value replaces any the base set.
            animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }

        override protected void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Behavior.edn.Param1 = 1.25F;
            playerEntity.Behavior.edn.Param2 = 1.25F;
            playerEntity.Behavior.edn.Param3 = 1.25F;
            playerEntity.Behavior.edn.Param4 = 5.0F;
            playerEntity.Behavior.edn.Param5 = 10.0F;
            playerEntity.Behavior.edn.Param6 = 15.0F;
            playerEntity.Behavior.edn.Param7 = 25.0F;
            playerEntity.Behavior.AttackRange = 1.5F;
        }
    }

    /// <summary>
    /// BOSS版的甩怪
    /// </summary>
    public class AIthrowBoss : AIthrow
    {
        public AIthrowBoss()
        {
        }

        override protected void OnDeath()
        {
            base.OnDeath();
            // 广播消息
            BossCommon.OnDead();
        }
    }

    public class AIthrowGrenade : AIthrow
    {
        public AIthrowGrenade()
        {
        }

        override protected ItemKind GetMoveMode()
        {
            return ItemKind.Monster15;
        }

        override protected void ApplyBrainTuning()
        {
            // Runs after the AIthrow tuning, so the values below override or add to it.
            base.ApplyBrainTuning();
            playerEntity.Behavior.eex = 1.5F;
            playerEntity.Behavior.eey = 0F;
            // WalkSpeed is set to one and a half times RunSpeed, so if RunSpeed is 4, WalkSpeed becomes 6.
            playerEntity.Behavior.Speeds.WalkSpeed = playerEntity.Behavior.Speeds.RunSpeed * 1.5F;
        }
    }

}
