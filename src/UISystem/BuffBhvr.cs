/*
 * Holds a buff display's icon, name, effect button and stop object, and a tween time defaulting to
 * 0.5.
 */
using UnityEngine;

namespace UISystem
{
    public class BuffBhvr : UIBehavior
    {
        public UISprite BuffIcon;

        public UILabel BuffName;

        public GameObject EffectBtn;

        public GameObject StopBufObj;

        public float TriggerTweenTime = 0.5f;
    }
}
