using UnityEngine;
namespace Gameplay
{
    /// <summary>
    /// 导航箭头
    /// 玩家出生的第一次指向太空或者矿区
    /// </summary>
    public sealed class NaviArrow : BehaviourLocator<NaviArrow, UISystem.NaviArrowBhvr>
    {
        /// <summary>
        /// Invoked only for the first showing, which hasShown tracks.
        /// </summary>
        public delegate void FirstShowCallBack();
        private bool isShowing = false;
        /// <summary>
        /// Time since the arrow was shown, used to animate arrowMaterial.
        /// </summary>
        private float elapsed = 0.0f;
        private Material arrowMaterial = null;
        private Vector3 targetPos = Vector3.zero;
        private int targetIndex;
        private FirstShowCallBack firstShowCallBack;
        private bool hasShown;

        /// <summary>
        /// Puts the arrow back at its cached edge position, from where it points again.
        /// </summary>
        public void UpdateArrowOrigin()
        {
            if (win != null)
            {
                GetBhvr().ArrowPos.position = GetBhvr().ArrowPrimaryPos.position;
            }
        }
    }
}
