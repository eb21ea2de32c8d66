using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Gameplay
{
    /// <summary>
    /// 导航指引
    /// </summary>
    public sealed class NaviIndicator : BehaviourLocator<NaviIndicator, UISystem.NaviIndicatorBhvr>
    {
            /// <summary>
            /// Blends the background from its current colour to the target colour in 0.03 s steps.
            /// t goes 0.03, 0.06 up to 0.21, so the last step slightly overshoots the target.
            /// </summary>
            IEnumerator ColorFadeLoop(Color color)
            {
                Color startColor = GetTaskProgressBar().Background.color;
                float t = 0;
                while (t <= 0.2f)
                {
                    yield return new WaitForSeconds(0.03f);
                    t += 0.03f;
                    GetTaskProgressBar().Background.color = (startColor * (1 - t) + color * t);
                }
            }
        /// <summary>
        /// Index currently shown and index being moved to.
        /// </summary>
        private int currentIndex;
        private int targetIndex;
        private float elapsed = 0;
    }
}
