using UnityEngine;

namespace DorlaVio.ScoreFlashComponent
{
    /// <summary>
    /// Draws score messages: a template object makes one instance per message, which then follows
    /// the message's look on each UpdateMessage.
    /// </summary>
    public abstract class ScoreFlashRendererBase : MonoBehaviour
    {
        /// <summary>Whether the renderer draws with the GUI skin (immediate-mode GUI).</summary>
        public abstract bool UsesGUISkin { get; }

        /// <summary>Whether instances must be made under a parent of the UI they draw in.</summary>
        public abstract bool RequiresCustomParent { get; }

        public abstract ScoreFlashRendererBase CreateInstance(Transform parent);

        public abstract void Initialize(ScoreMessage msg);

        /// <summary>The size in pixels the message's text takes.</summary>
        public abstract Vector2 GetSize(ScoreMessage msg);

        public abstract void UpdateMessage(ScoreMessage msg);
    }
}
