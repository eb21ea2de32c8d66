/*
 * Handles the ash storm particle's detonation. It swaps the tip model for the hit effect and
 * applies blastDamage to pawns that are not teammates of the local player's pawn. The caster is
 * the player's current pawn, or null when no controller exists. One bullet GUID is shared by every
 * hit of a single explosion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase;


namespace GameAI
{
    /**
     * 灰烬雷暴的粒子系统
     */
    internal sealed class BurnAshParticle : StormParticle
    {
        public BurnAshParticle()
        {
            impactEffectPath = "FX_AshStormHitEnemy";
        }

        /// <summary>
        /// Removes the tip effect, plays the burst effect, then damages every non-teammate pawn
        /// within blastRadius.
        /// </summary>
        protected override void ExplodeAndDamage()
        {
            if (null != modelInstance)
            {
                UnityEngine.Object.Destroy(modelInstance);
                modelInstance = null;
            }
            UnityEngine.Object obj = ResKit.ObjCache.GetObj(impactEffectPath);
            if (obj != null)
            {
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(obj, base.transform.position, base.transform.rotation);
                EngineUtil.AutoDestroyEffectObj(gameObject);
            }
            obj = null;
            PlayerController thePlayer = PlayerController.TheController;
            PawnBase controlPawn;
            // Unity's bool conversion also treats a destroyed controller as absent.
            if (thePlayer)
            {
                controlPawn = thePlayer.MyPawn;
            }
            else
            {
                controlPawn = null;
            }
            PawnBase casterV = controlPawn;
            long num = BulletGUID.GenerateBulletGUID();
            List<AIPawn> list = GameLevel.GetActors<AIPawn>();
            foreach (AIPawn current in list)
            {
                if ((current == null) || current.Dead || current.IsTeammate(casterV))
                {
                    continue;
                }
                // Distance is measured to the body surface and clamped to at least 0.01. For
                // example, a center 5 away with a body radius of 1.5 gives 3.5, which hits if
                // blastRadius is above 3.5.
                float num2 = Mathf.Max(Vector3.Distance(current.CenterPosition, Position) - current.BodyRadius, 0.01f);
                if (num2 < blastRadius)
                {
                    DamageParam damageParam = DamageParam.Pop();
                    // The direction passed runs from the blast to the pawn's position, and the
                    // full blastDamage is applied with no falloff.
                    damageParam.SetParam(Position, Vector3.Normalize(current.Position - Position), blastDamage, attackerKind, casterV, sourceItemId, HitBoxPos.Body, 1, num, 1f, 1f);
                    current.TakeDamage(damageParam);
                    damageParam.PushBack();
                }
            }
        }
    }
}
