/*
 * Plays a particle effect at the mouse or touch point, and moves it there while the button is
 * held, but only while the game hall or login screen is active. The singleton is reached through
 * Instance. SetUICamera must be called first: Update does nothing while Cam is null, and
 * SetUICamera is also where the effect is picked up.
 */
using UnityEngine;
using UISystem;

namespace BaseData
{
    /// <summary>
    /// 屏幕的特效
    /// </summary>
    public class TouchAction : MonoBehaviour
    {
        /// <summary>
        /// 特效
        /// </summary>
        public ParticleSystem TouchEffect = null;
        public Camera Cam;

        static TouchAction mInstance;
        public static TouchAction Instance
        {
            get
            {
                // Looks for an existing component first, and otherwise attaches a new one to a
                // fresh GameObject.
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType<TouchAction>();
                    if (mInstance == null)
                        mInstance = new GameObject("TouchAction").AddComponent<TouchAction>();
                }
                return mInstance;
            }
        }

        public void SetUICamera(Camera camera)
        {
            // Replaces any effect assigned in the inspector with the ParticleSystem on this same
            // GameObject.
            TouchEffect = this.gameObject.GetComponent<ParticleSystem>();
            Cam = camera;
        }
        void Update()
        {
            if (Cam == null)
                return;

            // Both screen singletons must exist before either IsActive check runs, but only one of
            // the two screens needs to be active.
            if(GameHallBhvr.Instance!=null)
            {
                if(LoginBhvr.Instance!=null)
                {
                    if (GameHallBhvr.Instance.IsActive() || LoginBhvr.Instance.IsActive())
                    {
                        if(Input.GetMouseButtonDown(0))
                        {
                            TouchEffect.Play();
                        }

                        if(Input.GetMouseButton(0))
                        {

                         // Converts pixels to viewport units from 0 to 1. For example, x = 960 on
                         // a 1920-wide screen gives 0.5. The z of 10 set here is not used below.
                         Vector3 mouse = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 10f);
                         // Places the effect 7.5 world units in front of the camera at that
                         // viewport point.
                         Vector3 result = Cam.ViewportToWorldPoint(new Vector3(mouse.x, mouse.y, 7.5f));
                         TouchEffect.transform.position = result;
                        }
                    }
                }
            }
         }

    }
}
