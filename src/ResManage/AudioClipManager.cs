/*
 * Serves audio clips by name from a dictionary filled from one downloaded AudioList bundle, and
 * AddAudioClip can insert or replace clips directly. LoadAudioClip keeps a single download
 * running. Callers arriving during it are merged into one pending delegate, which is invoked when
 * the download ends whether it succeeded or not.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace ResManage
{
    /// <summary>
    /// Loads the audio list bundle once and serves clips by name. Calls to LoadAudioClip made after
    /// loading completes call back immediately.
    /// </summary>
    public class AudioClipManager : ObNPMemberBase
    {
        public delegate void DownloadCallback();

        private static AudioClipManager instance;
        public static AudioClipManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioClipManager();
                    instance.Init();
                }

                return instance;
            }
        }

        private Dictionary<string, AudioClip> mDicAudio;
        private string mAudioListUrl;
        private bool mLoadFlag;
        /// <summary>
        /// Set only after a successful load, while mLoadFlag marks a download as running or done.
        /// </summary>
        private bool mLoaded;
        /// <summary>
        /// Multicast delegate that gathers callers until the download ends; it is detached before
        /// being invoked, so a callback that calls LoadAudioClip again starts a new list.
        /// </summary>
        private DownloadCallback mPendingCallback;

        void Init()
        {
            mDicAudio = new Dictionary<string, AudioClip>();
            mAudioListUrl = AssetPath.AudioList;
            mLoadFlag = false;
        }

        public void LoadAudioClip(DownloadCallback callback)
        {
            if (mLoaded)
            {
                if (callback != null)
                {
                    callback();
                }

                return;
            }

            // Callbacks wait until the download finishes. If the container is missing, the flag is
            // cleared so the list can be retried.
            mPendingCallback += callback;
            if (mLoadFlag)
            {
                return;
            }

            mLoadFlag = true;
            ResKit.ObjCache.StartDownload(new string[] { mAudioListUrl }, () =>
            {
                AudioList container = ResKit.ObjCache.GetObj(mAudioListUrl) as AudioList;
                DownloadCallback pending = mPendingCallback;
                mPendingCallback = null;
                if (container == null)
                {
                    mLoadFlag = false;
                    if (pending != null)
                    {
                        pending();
                    }
                    return;
                }

                // A clip whose name is already present replaces the earlier one, so the last clip
                // with a name wins.
                foreach (var clip in container.mAudioList)
                {
                    if (mDicAudio.ContainsKey(clip.name))
                    {
                        mDicAudio[clip.name] = clip;
                    }
                    else
                    {
                        mDicAudio.Add(clip.name, clip);
                    }
                }

                mLoaded = true;
                if (pending != null)
                {
                    pending();
                }
            }, null, ResKit.ObjCache.CacheType.ECacheFile, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
        }

        /// <summary>
        /// Returns null for unknown names, which includes every name before loading completes.
        /// </summary>
        public AudioClip GetAudioByName(string name)
        {
            if (!mDicAudio.ContainsKey(name))
            {
                return null;
            }

            return mDicAudio[name];
        }

        public void AddAudioClip(string name, AudioClip clip)
        {
            if (!mDicAudio.ContainsKey(name))
            {
                mDicAudio.Add(name, clip);
            }
            else
            {
                mDicAudio[name] = clip;
            }
        }
    }
}
