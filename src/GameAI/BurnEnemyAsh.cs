/*
 * Runs a coroutine once initialized that waits between rounds, turns the actor along a path
 * blended by elapsed time from one table point toward another, and spawns batches of
 * BurnAshParticle objects. Damage and time reach every particle unchanged.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using Random = UnityEngine.Random;
 
namespace GameAI
{
    public class BurnEnemyAsh : GameBase.Actor
    {
        public BurnEnemyAsh()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The coroutine starts only after base initialization has run.
            StartCoroutine(BurnEnemy(ConstantTable.nif(39074), ConstantTable.nif(39078)));
        }

        private System.Collections.IEnumerator BurnEnemy(float damage, float time)
        {
            var startPos = new Vector3(ConstantTable.nif(233302), ConstantTable.nif(233306), ConstantTable.nif(233310));
            var endPos = new Vector3(ConstantTable.nif(233314), ConstantTable.nif(233318), ConstantTable.nif(233322));
            var targetPoint = new Vector3(ConstantTable.nif(233326), ConstantTable.nif(233330), ConstantTable.nif(233334));
            float startTime = Time.time;
            Position = startPos;

            for (int i = ConstantTable.ayn(233338); i < ConstantTable.ayn(233398); i += ConstantTable.ayn(233394))
            {
                yield return new WaitForSeconds(ConstantTable.nif(233342));
                // Vector3.Lerp clamps the fraction to 0–1, so once the table duration has elapsed,
                // pos stays at targetPoint.
                var pos = Vector3.Lerp(endPos, targetPoint, (Time.time - startTime) / ConstantTable.nif(233350));
                Transform.forward = (pos - Position).normalized;
                for (int j = ConstantTable.ayn(233354); j < ConstantTable.ayn(233390); j += ConstantTable.ayn(233386))
                {
                    var randomYPos = Random.Range(ConstantTable.nif(233358), ConstantTable.nif(233362));
                    var randomZPos = Random.Range(ConstantTable.nif(233366), ConstantTable.nif(233370));
                    // The random offsets are applied along world X and Z around the blended point.
                    var posOffset = pos + Vector3.right * randomYPos + Vector3.forward * randomZPos;
                    // Each particle spawns at startPos; only its parameters carry the offset
                    // point.
                    var ash = GameLevel.Spawn<BurnAshParticle>(Owner, startPos, Rotation, ConstantTable.ayn(233374) != 0, null);
                    ash.SetParams(damage, ConstantTable.nif(233378), posOffset, ConstantTable.ayn(233382), time);
                }
            }
        }
    }
}
