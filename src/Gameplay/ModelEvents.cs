using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Callbacks of the model loads the item windows start.
    /// </summary>
    public static class ModelEvents
    {
        /// <summary>
        /// A model was loaded and made; null when its asset could not be loaded.
        /// </summary>
        public delegate void OnModelDownLoadFinish(GameObject model);
    }
}
