/*
 * Declares two float fields and no methods.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class CGPanel : BehaviourLocator<CGPanel, UISystem.CGBhvr>
    {
        private float WaterTime;
        private float WaterLoopTime = 0.0f;
    }
}
