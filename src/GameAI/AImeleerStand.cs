/*
 * A melee AI that stops its brain's state machine right after animation setup, leaving it standing
 * in place.
 */
using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// AI meleer stand.
    /// </summary>
    public class AImeleerStand : AImeleer
    {
        protected override void InitializeAnimation(Animation animation)
        {
            base.InitializeAnimation(animation);
            playerEntity.EntityBrain.StopMachine();
        }
    }
}
