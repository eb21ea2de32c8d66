/*
 * Keeps one shared, reference-counted ABRef per bundle URL and builds the paths bundles are read
 * from. GetABRef returns the cached ref or creates one. It loads a disk file at once, or starts a
 * WWW download that NotifyWWWDone later completes into the same ref. StaticTick, registered with
 * GameBase.Ticker when ABContainer is first touched, copies download progress into pending refs in
 * the meantime. RemoveRefCnt lowers a ref's count, and NotifyUnload unloads and forgets every
 * bundle at zero or below. GetABPathType picks, per update mode, whether a group's path comes from
 * the package folder or from GameUpdate.UpdateFileUtil.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameUpdate;
using Random = UnityEngine.Random;

namespace ResKit
{
    public class ABContainer
    {
        /// <summary>
        /// Keyed by the bundle URL exactly as passed to GetABRef, not by the full path. Entries
        /// stay until NotifyUnload removes them.
        /// </summary>
        private static Dictionary<string, ABRef> mABRefDic = new Dictionary<string, ABRef>();
        private static Dictionary<string, WWW> mWWWDic = new Dictionary<string, WWW>();

        static ABContainer()
        {
            GameBase.Ticker.BeginTick(StaticTick);
        }

        public static ABRef GetABRef(string bundleURL, ABPathType pType)
        {
            if (bundleURL == null || bundleURL == string.Empty)
                return null;

            string url = bundleURL;
            ABRef abRef = null;
            // A hit only raises the count. The caller may receive a ref that is still downloading,
            // with Finish still false.
            if (mABRefDic.TryGetValue(url, out abRef))
            {
                abRef.AddRefCnt();
                return abRef;
            }
            else
            {
                abRef = new ABRef(bundleURL);
                string fpath = GetFullURL(bundleURL, pType);
                if (!fpath.Contains("http://"))
                {
                    abRef.assetBundle = AssetBundle.LoadFromFile(fpath.Replace("file://", string.Empty));
                    // A local load completes before returning, so Finish is set at once. Error
                    // marks a file that LoadFromFile could not open as a bundle.
                    abRef.Finish = true;

                    if (abRef.assetBundle == null)
                        abRef.Error = true;

                    mABRefDic.Add(url, abRef);
                }
                else
                {
                    // A WWW is started only when none is pending for this URL. NotifyWWWDone later
                    // finds the ref in mABRefDic under the same key.
                    if (!mWWWDic.ContainsKey(url))
                    {
                        WWW w = new WWW(fpath);
                        mWWWDic.Add(url, w);
                        CoroutineUtil.StartWWW(w, NotifyWWWDone);                        
                    }

                    mABRefDic.Add(url, abRef);
                }

                abRef.AddRefCnt();
                return abRef;
            }
        }

        public static string GetFullURL(string url, ABPathType pType)
        {
            string fullURL = string.Empty;

            if (pType == ABPathType.Local)
            {
                // With IsUnlockPachageEnable set, bundles come from the path FenbeRio reports. An
                // empty answer, as FenbeRioDefault and FenbeRioIOS give, falls back to
                // StreamingAssets/AssetBundles.
                if (ClientDef.IsUnlockPachageEnable)
                {
                    fullURL = FenbeRio.FenbeRio.Instance.GetPackageFilePath();
                    if (!string.IsNullOrEmpty(fullURL))
                    {
                        fullURL = System.IO.Path.Combine(fullURL, "AssetBundles");
                        fullURL = System.IO.Path.Combine(fullURL, url);
                    }
                    else
                    {
                        fullURL = System.IO.Path.Combine(Application.streamingAssetsPath, "AssetBundles");
                        fullURL = System.IO.Path.Combine(fullURL, url);
                    }
                }
                else
                {
                    fullURL = System.IO.Path.Combine(Application.streamingAssetsPath, "AssetBundles");
                    fullURL = System.IO.Path.Combine(fullURL, url);
                }

                if (!fullURL.Contains("http://"))
                    fullURL = "file://" + fullURL;

                if (fullURL.Contains("resources"))
                {
                    if (!fullURL.Contains("resources/"))
                        fullURL = "resources/" + fullURL;
                }
            }
            else
            {
                fullURL = GameUpdate.UpdateFileUtil.CalcLocalAssetFileFullPath(url);
                if (!fullURL.Contains("http://"))
                    fullURL = "file://" + fullURL;
            }
            
            return fullURL; 
        }

        static void NotifyWWWDone(WWW www)
        {
            foreach (KeyValuePair<string, WWW> kv in mWWWDic)
            {
                if (kv.Value == www)
                {
                    if (kv.Value.error == null)
                    {
                        mABRefDic[kv.Key].assetBundle = kv.Value.assetBundle;
                        if (mABRefDic[kv.Key].assetBundle != null)
                        {
                            mABRefDic[kv.Key].Finish = true;
                        }
                        else
                        {
                            mABRefDic[kv.Key].Finish = true;
                            mABRefDic[kv.Key].Error = true;
                            Debug.LogError("load assetBundle error, error is :"+kv.Value.error + " url is :" + kv.Value.url);
                        }
                    }
                    else
                    {
                        mABRefDic[kv.Key].assetBundle = null;
                        mABRefDic[kv.Key].Finish = true;
                        mABRefDic[kv.Key].Error = true;
                        Debug.LogError("load assetBundle error, error is :" + kv.Value.error + " url is :" + kv.Value.url);
                    }
                    mWWWDic.Remove(kv.Key);
                    break;
                }
            }
        }

        /// <summary>
        /// Only downloads still in mWWWDic are visited, so a finished ref keeps the last progress
        /// value copied into it.
        /// </summary>
        public static void StaticTick()
        {
            foreach (KeyValuePair<string, WWW> kv in mWWWDic)
            {
                if (kv.Value != null)
                    mABRefDic[kv.Key].assetBundleProgress = kv.Value.progress;
            }
        }

        public static void NotifyUnload()
        {
            // Zero-count entries are gathered first, because mABRefDic can't be changed while it
            // is being enumerated.
            Dictionary<string, ABRef> noRef = new Dictionary<string, ABRef>();
            foreach (var kv in mABRefDic)
            {
                if (kv.Value.RefCnt <= 0)
                {
                    noRef.Add(kv.Key, kv.Value);
                }
            }

            foreach (var kv in noRef)
            {
                if (kv.Value.assetBundle != null)
                {
                    kv.Value.assetBundle.Unload(false);
                }
                else
                {
                    Debug.LogError("the ref assetBundle is null" + kv.Key);
                }
                // The entry is dropped even when its bundle was null, so a later GetABRef for that
                // URL creates a fresh ref.
                mABRefDic.Remove(kv.Key);
            }
        }

        public static ABPathType GetABPathType(ResGroup group)
        {
            switch (ClientDef.UpdateMode)
            {
                case UpdateMode.INHOTUPDATE_CORE_BAGS:
                    return ABPathType.Local;
                case UpdateMode.HOTUPDATE_FULL:
                    return ABPathType.Server;
                case UpdateMode.HOTUPDATE_CORE_BAGS:
                    // Example: in HOTUPDATE_CORE_BAGS, ResGroup.Core is read locally and every
                    // other group, such as Sence, from the Server path.
                    return group == ResGroup.Core ? ABPathType.Local : ABPathType.Server;
                case UpdateMode.NOT_HOTUPDATE:
                default:
                    return ABPathType.Local;
            }
        }
    }

    /// <summary>
    /// Shared per-URL state filled in by ABContainer. The count changes only through AddRefCnt and
    /// RemoveRefCnt and can go below zero, which NotifyUnload treats like zero.
    /// </summary>
    public class ABRef
    {
        private string mURL;

        public AssetBundle assetBundle;
        public float assetBundleProgress;
        public bool Finish;
        public bool Error;

        private int mRefCnt;

        public ABRef(string url)
        {
            this.mURL = url;
        }

        public int RefCnt
        {
            get { return mRefCnt; }
        }

        public void AddRefCnt()
        {
            mRefCnt++;
        }

        public void RemoveRefCnt()
        {
            mRefCnt--;
        }
    }
}
