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
            /// t goes 0.03, 0.06 up to 0.21; the blend factor t / 0.2 is clamped, so the last step
            /// lands on the target.
            /// </summary>
            IEnumerator ColorFadeLoop(Color color)
            {
                Color startColor = GetBhvr().Background.color;
                float t = 0;
                while (t <= 0.2f)
                {
                    yield return new WaitForSeconds(0.03f);
                    t += 0.03f;
                    float k = Mathf.Clamp01(t / 0.2f);
                    GetBhvr().Background.color = (startColor * (1 - k) + color * k);
                }
            }
        /// <summary>
        /// Index currently shown and index being moved to.
        /// </summary>
        private int currentIndex;
        private int targetIndex;
        private float elapsed = 0;

        /// <summary>Opens the indicator.</summary>
        public void ShowIndicator()
        {
            OpenWindow();
        }

        /// <summary>Closes the indicator.</summary>
        public void HideIndicator()
        {
            CloseWindow();
        }

        /// <summary>Shows how far the search is, as a whole percent.</summary>
        public void UpdatePercent(float percent)
        {
            UISystem.UITools.FillLabel(GetBhvr().Text, string.Format("{0}%", (int)(percent * 100f)));
        }
    }
}
