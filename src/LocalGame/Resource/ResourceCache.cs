using UnityEngine;

namespace LocalGame.Resource
{
    /// <summary>
    /// Assets the local game's effects share, set on the scene's object; the last one awake is the
    /// instance.
    /// </summary>
    public class ResourceCache : MonoBehaviour
    {
        public static ResourceCache instance;

        /// <summary>
        /// The shader of the flashbang's white overlay.
        /// </summary>
        public Shader flashOverlayShader;

        public void Awake()
        {
            instance = this;
        }
    }
}
