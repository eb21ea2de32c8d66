/*
 * BeginEffect records the start time and the child renderers, then each Update sets their material
 * alpha from the elapsed time until it reaches zero, when the callback runs once.
 */
using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// Fades a dead AI's body out, then hands control back to the callback, which removes the
    /// pawn.
    /// </summary>
    public class AIDeadDissolveEffect : MonoBehaviour
    {
        /// <summary>
        /// Seconds the fade takes.
        /// </summary>
        public float Duration = 1f;

        private System.Action finished;
        /// <summary>
        /// -1 marks that no fade is running, so Update does nothing until BeginEffect sets a real
        /// time.
        /// </summary>
        private float startTime = -1f;
        private Renderer[] renderers;

        public void BeginEffect(System.Action callback)
        {
            finished = callback;
            startTime = Time.time;
            renderers = GetComponentsInChildren<Renderer>();
        }

        public void Update()
        {
            if (startTime < 0f)
            {
                return;
            }
            // Alpha falls linearly from 1 to 0: with Duration 1, half a second in gives 0.5, and
            // Clamp01 holds it at 0 afterwards.
            float alpha = 1f - Mathf.Clamp01((Time.time - startTime) / Duration);
            foreach (Renderer item in renderers)
            {
                if (item != null && item.material != null)
                {
                    Color color = item.material.color;
                    color.a = alpha;
                    item.material.color = color;
                }
            }
            if (alpha <= 0f)
            {
                startTime = -1f;
                // The callback is taken and cleared, and startTime reset, before it is called, so
                // it runs once and a fade it starts keeps its own callback.
                System.Action callback = finished;
                finished = null;
                if (callback != null)
                {
                    callback();
                }
            }
        }
    }
}
