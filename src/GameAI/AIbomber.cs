using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// Base of the bombers: once the animation and brain are set up, a bomber sets its own
    /// stats in InitStats.
    /// </summary>
    public class AIbomber : AIPawn
    {
        /// <summary>
        /// The bomber's brain values and routines; a subclass adds its own after the base.
        /// </summary>
        protected virtual void InitStats()
        {
        }

        protected override void InitializeAnimation(Animation anim)
        {
            base.InitializeAnimation(anim);
            InitStats();
        }
    }
}
