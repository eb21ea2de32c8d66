/*
 * Defines the spit monster family: AIspit fixes its head bone name, move mode and brain tuning,
 * and two subclasses build on it. AIspitIdiot only adds a settable spit counter. AIspitTriple
 * tightens the attack settings and broadcasts BossCommon.OnDead after the base death handling.
 */
using UnityEngine;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// 吐酸怪
    /// </summary>
    public class AIspit : AIPawn
    {
        public AIspit()
        {
        }

        override protected string GetHeadBoneName()
        {
            return "aiSpitBottle";
        }

        public static string prefabName = "aiSpit";

        /// <summary>
        /// Returns namePosition, so it reflects whatever the base class assigned there.
        /// </summary>
        public Transform Mouth
        {
            get { return namePosition; }
        }

        override protected ItemKind GetMoveMode()
        {
            return ItemKind.Kind02;
        }

        override protected void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Behavior.edn.Param1 = 1.25F;
            playerEntity.Behavior.edn.Param2 = 1.25F;
            playerEntity.Behavior.edn.Param3 = 1.25F;
            playerEntity.Behavior.edn.Param4 = 5.0F;
            // The first four values match AIthrow, but Param5 to Param7 are 25, 10 and 20 here
            // against 10, 15 and 25 there.
            playerEntity.Behavior.edn.Param5 = 25.0F;
            playerEntity.Behavior.edn.Param6 = 10.0F;
            playerEntity.Behavior.edn.Param7 = 20.0F;
            playerEntity.Behavior.AttackRange = 1.5F;
            playerEntity.Behavior.eex = 0.75F;
        }
    }

    public class AIspitIdiot : AIspit
    {
        private int spitCount;

        public AIspitIdiot()
        {
        }

        public int SpitCount
        {
            get { return spitCount; }
            set { spitCount = value; }
        }
    }

    public class AIspitTriple : AIspit
    {
        public AIspitTriple()
        {
        }

        /// <summary>
        /// new hides the inherited prefabName with the same value, so both names resolve to aiSpit.
        /// </summary>
        new public static string prefabName = "aiSpit";

        override protected void OnDeath()
        {
            base.OnDeath();
            // 广播消息
            BossCommon.OnDead();
        }

        override protected void ApplyBrainTuning()
        {
            // Runs after the AIspit tuning, so these three settings are added on top of it.
            base.ApplyBrainTuning();
            playerEntity.Behavior.eel = 10F;
            playerEntity.Behavior.eem = 1.5F;
            playerEntity.Behavior.AttackInterval = 1.5F;
        }
    }

}
