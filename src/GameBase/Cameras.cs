/*
 * Static cache and control for the camera rig. Load must run first: it finds the Main Camera,
 * WeaponCameraRoot and DisplayCamera children of the root, configures the display camera, and
 * attaches the reset and collision helpers. PlayMainCameraAnim plays a named clip on both the main
 * camera and the weapon camera root. Stopping it captures their local poses in BeginFade, and
 * Tick, called each frame, then blends those poses to zero over 0.2 s. mTimer is the countdown
 * these calls share.
 */
using UnityEngine;

namespace GameBase
{
    public partial class Cameras
    {
        private const float mTimeMax = 0.2f;
        private static Transform cachedCameraRootTransform;
        private static Transform cachedMainCameraTransform;
        private static Camera cachedMainCamera;
        private static Animation cachedMainCameraAnim;
        private static Transform cachedWeaponCameraRootTransform;
        private static Animation cachedWeaponCameraRootAnim;
        private static Camera cachedWeaponCamera;
        private static CameraAnimReset mainCameraAnimReset;
        private static CameraAnimReset weaponCameraAnimReset;
        private static CameraShakeEffect mainCameraShakeEffect;
        /// <summary>
        /// Countdown in seconds. While it is above zero, PlayMainCameraAnim ignores stop requests
        /// and Tick blends the poses.
        /// </summary>
        private static float mTimer = 0f;
        /// <summary>
        /// Index order: main camera position, main camera angles, weapon root position, weapon root
        /// angles; mCurStates uses the same order.
        /// </summary>
        private static Vector3[] mBeginStates = new Vector3[4];
        private static Vector3[] mCurStates = new Vector3[4];
        public static Transform CachedCameraRootTransform
        {
            get { return Cameras.cachedCameraRootTransform; }
        }
        public static Transform CachedMainCameraTransform
        {
            get { return Cameras.cachedMainCameraTransform; }
        }
        public static Camera CachedMainCamera
        {
            get { return Cameras.cachedMainCamera; }
        }
        public static Animation CachedMainCameraAnim
        {
            get { return Cameras.cachedMainCameraAnim; }
        }
        public static Transform CachedWeaponCameraRootTransform
        {
            get { return Cameras.cachedWeaponCameraRootTransform; }
        }
        public static Animation CachedWeaponCameraRootAnim
        {
            get { return Cameras.cachedWeaponCameraRootAnim; }
        }
        public static Camera CachedWeaponCamera
        {
            get { return Cameras.cachedWeaponCamera; }
        }
        public static CameraShakeEffect MainCameraShakeEffect
        {
            get { return Cameras.mainCameraShakeEffect; }
        }
        public static void Load(GameObject cameraRoot)
        {
            Cameras.cachedCameraRootTransform = cameraRoot.transform;
            Cameras.cachedMainCameraTransform = TransFE.FindChildByName(Cameras.cachedCameraRootTransform, "Main Camera");
            Cameras.cachedMainCamera = Cameras.cachedMainCameraTransform.gameObject.GetComponent<Camera>();
            Cameras.cachedMainCameraAnim = Cameras.cachedMainCameraTransform.gameObject.GetComponent<Animation>();
            Cameras.cachedWeaponCameraRootTransform = TransFE.FindChildByName(Cameras.cachedCameraRootTransform, "WeaponCameraRoot");
            Cameras.cachedWeaponCameraRootAnim = Cameras.cachedWeaponCameraRootTransform.gameObject.GetComponent<Animation>();
            Cameras.cachedWeaponCamera = TransFE.FindChildByName(Cameras.cachedCameraRootTransform, "DisplayCamera").GetComponent<Camera>();
            Cameras.SetupWeaponCamera();
            // The helpers are added before ResetCameraPostion, which calls their Reset and would
            // otherwise find them null.
            Cameras.cachedMainCameraAnim.gameObject.AddComponent<CameraPreventCollide>();
            Cameras.mainCameraShakeEffect = Cameras.cachedMainCameraAnim.gameObject.GetComponent<CameraShakeEffect>();
            Cameras.mainCameraAnimReset = Cameras.cachedMainCameraAnim.gameObject.AddComponent<CameraAnimReset>();
            Cameras.mainCameraAnimReset.CamTransform = Cameras.cachedMainCameraTransform;
            Cameras.weaponCameraAnimReset = Cameras.cachedWeaponCameraRootAnim.gameObject.AddComponent<CameraAnimReset>();
            Cameras.weaponCameraAnimReset.CamTransform = Cameras.cachedWeaponCameraRootTransform;
            Cameras.ResetCameraPostion();
            Cameras.ResetCameraAnimationSpeed();
        }
        private static void SetupWeaponCamera()
        {
            // Clears only depth, so the display camera draws over the main camera's image.
            if (Cameras.cachedWeaponCamera != null)
            {
                Cameras.cachedWeaponCamera.clearFlags = CameraClearFlags.Depth;
                Cameras.cachedWeaponCamera.nearClipPlane = 0.1f;
                Cameras.cachedWeaponCamera.cullingMask = 256;
                Cameras.cachedWeaponCamera.gameObject.AddComponent<WeaponCameraRevert>();
            }
        }
        public static void ResetCameraPostion()
        {
            // The null checks let this run before Load has created the helpers.
            if (Cameras.mainCameraAnimReset != null)
            {
                Cameras.mainCameraAnimReset.Reset();
            }
            if (Cameras.weaponCameraAnimReset != null)
            {
                Cameras.weaponCameraAnimReset.Reset();
            }
        }
        private static void PlayAnim(Animation anim, string name, int layer)
        {
            if (anim == null)
            {
                return;
            }
            AnimationState animationState = anim[name];
            // A missing state or clip means nothing plays and no error is raised.
            if (animationState == null || animationState.clip == null)
            {
                return;
            }
            animationState.layer = layer;
            // Non-default clips get an OnAnimEnd event at their last frame. It is sent to the
            // animated object, where CameraAnimReset zeroes the pose; DontRequireReceiver avoids
            // an error when nothing handles it.
            if (name != "default")
            {
                AnimationEvent animationEvent = new AnimationEvent();
                animationEvent.functionName = "OnAnimEnd";
                animationEvent.time = animationState.length;
                animationEvent.stringParameter = name;
                animationEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
                animationState.clip.AddEvent(animationEvent);
            }
            anim.Play(name);
        }
        /// <summary>
        /// Puts every clip of the main and weapon camera animations back to normal speed.
        /// </summary>
        public static void ResetCameraAnimationSpeed()
        {
            foreach (Animation anim in new Animation[] { Cameras.CachedMainCameraAnim, Cameras.CachedWeaponCameraRootAnim })
            {
                // Missing animations are skipped, so this also works before Load.
                if (anim == null)
                {
                    continue;
                }
                foreach (AnimationState state in anim)
                {
                    state.speed = 1f;
                }
            }
        }
        public static void PlayMainCameraAnim(string name, bool isPlay, int layer)
        {
            if (isPlay)
            {
                Cameras.PlayAnim(Cameras.CachedMainCameraAnim, name, layer);
                Cameras.PlayAnim(Cameras.CachedWeaponCameraRootAnim, name, layer);
                // Also holds off a stop request until Tick has counted mTimer down to exactly
                // zero; a stop sent 0.1 s after playing is ignored.
                Cameras.mTimer = 0.2f;
            }
            else if (Cameras.mTimer == 0f)
            {
                Cameras.BeginFade();
                Cameras.CachedMainCameraAnim.Stop(name);
                Cameras.CachedWeaponCameraRootAnim.Stop(name);
            }
        }
        private static void BeginFade()
        {
            Cameras.mBeginStates[0] = Cameras.CachedMainCameraTransform.localPosition;
            Cameras.mBeginStates[1] = Cameras.CachedMainCameraTransform.localEulerAngles;
            Cameras.mBeginStates[2] = Cameras.CachedWeaponCameraRootTransform.localPosition;
            Cameras.mBeginStates[3] = Cameras.CachedWeaponCameraRootTransform.localEulerAngles;
            for (int i = 0; i < Cameras.mBeginStates.Length; i++)
            {
                // Only the rotation entries, indices 1 and 3, are wrapped into -180..180 so they
                // blend to zero the short way; an angle of 350 becomes -10 and turns back 10
                // degrees rather than 350.
                if (i != 0 && i != 2)
                {
                    if (Cameras.mBeginStates[i].x > 180f)
                    {
                        Cameras.mBeginStates[i].x -= 360f;
                    }
                    else if (Cameras.mBeginStates[i].x < -180f)
                    {
                        Cameras.mBeginStates[i].x += 360f;
                    }
                    if (Cameras.mBeginStates[i].y > 180f)
                    {
                        Cameras.mBeginStates[i].y -= 360f;
                    }
                    else if (Cameras.mBeginStates[i].y < -180f)
                    {
                        Cameras.mBeginStates[i].y += 360f;
                    }
                    if (Cameras.mBeginStates[i].z > 180f)
                    {
                        Cameras.mBeginStates[i].z -= 360f;
                    }
                    else if (Cameras.mBeginStates[i].z < -180f)
                    {
                        Cameras.mBeginStates[i].z += 360f;
                    }
                }
            }
            Cameras.mTimer = 0.2f;
        }
        public static void Tick()
        {
            if (Cameras.mTimer > 0f)
            {
                Cameras.mTimer -= Gameplay.TimeSource.S_RealDeltaTime;
                // Clamped to exactly zero so the equality test in PlayMainCameraAnim can pass.
                if (Cameras.mTimer < 0f)
                {
                    Cameras.mTimer = 0f;
                }
                for (int i = 0; i < Cameras.mBeginStates.Length; i++)
                {
                    // The fraction is (0.2 - mTimer) / 0.2: it is 0 with a full timer, 0.25 after
                    // 0.05 s, and 1 at zero, where every pose ends at Vector3.zero.
                    Cameras.mCurStates[i] = Vector3.Slerp(Cameras.mBeginStates[i], Vector3.zero, Mathf.Clamp01((0.2f - Cameras.mTimer) / 0.2f));
                }
                Cameras.CachedMainCameraTransform.localPosition = Cameras.mCurStates[0];
                Cameras.CachedMainCameraTransform.localEulerAngles = Cameras.mCurStates[1];
                Cameras.CachedWeaponCameraRootTransform.localPosition = Cameras.mCurStates[2];
                Cameras.CachedWeaponCameraRootTransform.localEulerAngles = Cameras.mCurStates[3];
            }
        }
    }
}
