namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    
    /// <summary>
    /// Scene-name fade. With a step of 0.02 per update, alpha goes from 0 to 1 in 50 steps.
    /// </summary>
    public sealed class PvpSceneNameView : BehaviourLocator<PvpSceneNameView, PVPSceneNameBhvr>
    {
        private const float AlphaStep = 0.02f;
        private float currentAlpha;
    }
}
