using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpPromptView window's prefab.
    /// </summary>
    public class PVPPromptBhvr : UIBehavior
    {
        public TweenAlpha BeginGameTween;
        public TweenAlpha BeginSuperTween;
        public GameObject SuperTimeObj;
    }
}
