using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Plays the level's scripted camera animations by index. When a clip ends (its last animation
    /// event reaches CameraAnimMonitor) the level logic gets a SceneCameraAnimFinishEvent with the
    /// index; a looping clip runs until StopCameraAnim.
    /// </summary>
    public class SceneCameraController
    {
        private Animation mAnim;
        private string[] mClips;
        private int mPlayingIndex = -1;
        private bool mLoop;

        public void Load(OutlandLevelCfg cfg)
        {
            mAnim = cfg != null ? cfg.CameraAnim : null;
            mClips = cfg != null ? cfg.CameraAnimNames : null;
            mPlayingIndex = -1;
            if (mAnim != null)
            {
                CameraAnimMonitor monitor = mAnim.gameObject.GetComponent<CameraAnimMonitor>();
                if (monitor == null)
                {
                    monitor = mAnim.gameObject.AddComponent<CameraAnimMonitor>();
                }
                monitor.mController = this;
            }
        }

        /// <summary>
        /// Plays clip index; a level without that clip reports it finished at once.
        /// </summary>
        public void PlayCameraAnim(int index, bool loop)
        {
            if (mAnim == null || mClips == null || index < 0 || index >= mClips.Length)
            {
                NotifyFinish(index);
                return;
            }
            mPlayingIndex = index;
            mLoop = loop;
            mAnim.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
            mAnim.Play(mClips[index]);
        }

        public void StopCameraAnim()
        {
            if (mAnim != null)
            {
                mAnim.Stop();
            }
            mPlayingIndex = -1;
        }

        /// <summary>
        /// Called by CameraAnimMonitor from the clip's end event ("index:frame").
        /// </summary>
        public void OnCameraAnimPreEnd(int index, int frame)
        {
            if (index != mPlayingIndex || mLoop)
            {
                return;
            }
            mPlayingIndex = -1;
            NotifyFinish(index);
        }

        private void NotifyFinish(int index)
        {
            if (GamePlay.Instance != null && GamePlay.Instance.GameLevel != null)
            {
                GamePlay.Instance.GameLevel.GetSwitchCenter().SimpleEventHost.InjectSimpleEvent<SceneCameraAnimFinishEvent>(index);
            }
        }
    }
}
