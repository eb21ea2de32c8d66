using System.Collections.Generic;
using UnityEngine;


namespace Gameplay
{
    public sealed class CreateCharPanel : BehaviourLocator<CreateCharPanel, UISystem.CreateCharBhvr>
    {
        private float mRayDistance;
        /// <summary>
        /// Starts empty and collects text input.
        /// </summary>
        public List<string> screenInput = new List<string> { };
        /// <summary>
        /// Remaining times for the two timers.
        /// </summary>
        uint anotherLessTime;
        uint warbandLessTime;
    }
}
