using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace ResManage
{
    /// <summary>
    /// Loads the audio list bundle once and serves clips by name. Later calls to LoadAudioClip call
    /// back immediately.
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

        void Init()
        {
            mDicAudio = new Dictionary<string, AudioClip>();
            mAudioListUrl = AssetPath.AudioList;
            mLoadFlag = false;
        }

        public void LoadAudioClip(DownloadCallback callback)
        {
            if (mLoadFlag)
            {
                if (callback != null)
                {
                    callback();
                }

                return;
            }

            // The flag is set before the download finishes. If the container is missing, this
            // call's callback never runs and the list is never retried.
            mLoadFlag = true;
            ResKit.ObjCache.StartDownload(new string[] { mAudioListUrl }, () =>
            {
                AudioList container = ResKit.ObjCache.GetObj(mAudioListUrl) as AudioList;
                if (container == null)
                {
                    return;
                }

                // Clips with the same name overwrite each other; the last one in the list wins.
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

                if (callback != null)
                {
                    callback();
                }
            }, null, ResKit.ObjCache.CacheType.ECacheFile, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
        }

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
