/*
 * Public PkScaleX, PkScaleY and PkIndex fields on the PKBhvr window locator.
 */
namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    public sealed class PkView : BehaviourLocator<PkView, PKBhvr>
    {
        public float PkScaleX;
        public float PkScaleY;
        public int PkIndex;
    }
}
