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
        /// Hides the AIPawn field and reuses the aiSpit prefab name.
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
            // Animation is skipped while no renderer is visible, which saves work for off-screen
            // throwers.
            animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }

        override protected void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.drg.edn.egi = 1.25F;
            playerEntity.drg.edn.egj = 1.25F;
            playerEntity.drg.edn.egk = 1.25F;
            playerEntity.drg.edn.egl = 5.0F;
            playerEntity.drg.edn.egm = 10.0F;
            playerEntity.drg.edn.egn = 15.0F;
            playerEntity.drg.edn.ego = 25.0F;
            playerEntity.drg.efa = 1.5F;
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

        /// <summary>
        /// Boss thrower: announces its death through BossCommon after the base death handling.
        /// </summary>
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
            base.ApplyBrainTuning();
            playerEntity.drg.eex = 1.5F;
            playerEntity.drg.eey = 0F;
            // egg is set to one and a half times egh, so if egh is 4, egg becomes 6.
            playerEntity.drg.edk.egg = playerEntity.drg.edk.egh * 1.5F;
        }
    }

}
