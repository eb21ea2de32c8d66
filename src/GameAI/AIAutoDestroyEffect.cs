using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// Put on a spawn or death effect of an AI: the effect object removes itself once its
    /// particles have played out.
    /// </summary>
    public class AIAutoDestroyEffect : MonoBehaviour
    {
        public void Start()
        {
            EngineUtil.AutoDestroyEffectObj(gameObject);
        }
    }
}
