/*
 * Holds the crosshair's sprites: the center and four direction arms, four diagonal hit markers and
 * an ineffective marker.
 */
using UnityEngine;

namespace UISystem
{
    /// <summary>
    ///     十字星状态信息控制脚本
    /// </summary>
    public class CrosshairBhvr : UIBehavior
    {
        public UISprite CrosshairCenter;
        public UISprite CrosshairDown;
        public UISprite CrosshairLeft;
        public UISprite CrosshairRight;
        public UISprite CrosshairUp;
        public UISprite HitLeftDown;
        public UISprite HitLeftUp;
        public UISprite HitRightDown;
        public UISprite HitRightUp;
        public UISprite Ineffective;
    }
}
