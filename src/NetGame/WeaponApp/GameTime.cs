using UnityEngine;

namespace NetGame.WeaponApp
{
    /// <summary>
    /// Frame times for the weapon view: delta is the last frame's time, smoothDelta the smoothed one.
    /// </summary>
    public static class GameTime
    {
        public static float delta
        {
            get { return Time.deltaTime; }
        }

        public static float smoothDelta
        {
            get { return Time.smoothDeltaTime; }
        }
    }
}
