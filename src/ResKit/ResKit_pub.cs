/*
 * Loads a list of resource URIs in two phases: first it waits until each item's asset bundle is
 * available, then it extracts the asset and reports weighted progress and a completion callback.
 * ResURI parses each string into a type, a bundle path and an asset name. LoadItem holds one
 * parsed URI plus its bundle reference and performs a Resources load, a synchronous bundle load or
 * an asynchronous bundle request. ResDownLoadHelper owns a dictionary of LoadItems, polls them
 * from a Ticker callback, and on completion hands them to ObjCache or frees them. UISceneLoader
 * separately fetches a UI scene bundle over WWW and loads it additively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameBase;

namespace ResKit
{
    /// <summary>
    /// 单个加载项
    /// </summary>
    public class LoadItem
    {
        /// <summary>
        /// Parsed form of the string given to Start. It is null until Start runs, and Free and
        /// IsAssetsLoaded read it without a null check, so Start must be called first.
        /// </summary>
        private ResURI mURI;
        /// <summary>
        /// Bundle reference taken from ABContainer in Start, for bundle URIs only; Free gives back
        /// its reference count.
        /// </summary>
        private ABRef mABRef;

        /// <summary>
        /// Set only by AsyncLoadAssets; it stays null when the asset name is empty or a
        /// precondition fails.
        /// </summary>
        private AssetBundleRequest mLoadRequest;
        /// <summary>
        /// Keeps the async request from being issued more than once, even when issuing it failed.
        /// </summary>
        private bool mRequestBegin;

        /// <summary>
        /// Result of a synchronous load, from Resources or from a bundle; GetObject prefers it over
        /// the async result.
        /// </summary>
        private UnityEngine.Object mSyncAsset;

        /// <summary>
        /// Once true, IsAssetsLoaded returns 1 without doing any more work.
        /// </summary>
        private bool mLoaded;

        public ResURI URI { get{ return mURI;} }
        public ABRef ABRef { get{ return mABRef;} }

        /// <summary>
        /// Resource and File URIs count as available at once. A bundle URI waits until its ABRef
        /// reports Finish, and an invalid URI is never available.
        /// </summary>
        public bool Downloaded
        {
            get
            {
                if (null == mURI || !mURI.mValid) return false;

                if (ResType.Resource == mURI.mType) return true;
                if (ResType.File == mURI.mType) return true;

                if (ResType.AssetsBundle == mURI.mType)
                {
                    if (null == mABRef) return false;
                    return mABRef.Finish;
                }

               return false;
            }
        }

        /// <summary>
        /// 同步加载一般resource资源
        /// </summary>
        private void LoadResource()
        {
            // Only Resource URIs are loaded here; the asset is requested as a plain Object, so any
            // asset at that path matches.
            if (null!=mURI && mURI.mValid && (ResType.Resource==mURI.mType))
            {
                mSyncAsset = Resources.Load(mURI.mPath, typeof(UnityEngine.Object));
                if (null == mSyncAsset)
                {
                    string fmt = "Resource not found:{0}";
                    Debug.LogError(string.Format(fmt, mURI.mPath));
                }
            }
            else
            {
                string fmt = "Load LoadItem param error";
                Debug.LogError(fmt);
            }
        }

        /// <summary>
        /// 同步加载
        /// </summary>
        private void SyncLoadAssets()
        {
            // An empty asset name passes these checks but loads nothing and logs nothing, which
            // leaves mSyncAsset null.
            if (null != mURI && mURI.mValid && ResType.AssetsBundle == mURI.mType && null != mURI.mName && null != mABRef && null != mABRef.assetBundle)
            {
                if (mURI.mName != string.Empty)
                {
                    mSyncAsset = mABRef.assetBundle.LoadAsset(mURI.mName, typeof(UnityEngine.Object));
                    if (null == mSyncAsset)
                    {
                        string fmt = "Load Asset error:{0} from assetBundle:{1}";
                        Debug.LogError(string.Format(fmt, mURI.mName, mURI.mPath));
                    }
                }
            }
            else
            {
                string fmt = "Load LoadItem error";
                
                // Only the first failing condition is appended, in the same order as the checks
                // above.
                if (null == mURI) fmt += ",mURI is null";
                else if (false == mURI.mValid) fmt += ",mURI is not valid";
                else if (ResType.AssetsBundle != mURI.mType) fmt += ",mURI is not AssetBundle";
                else if (null == mURI.mName) fmt += ",mURI.mName is null";
                else if (null == mABRef) fmt += ",mABRef is null";
                else if (null == mABRef.assetBundle) fmt += ",mABRef.assetBundle is null";
                else if (false == mABRef.assetBundle.Contains(mURI.mName)) fmt += ",mABRef.assetBundle not Contains" 
                    + ",path=" + mURI.mURI
                    + ",name=" + mURI.mName;
                    
                Debug.LogError(fmt);
            }
        }

        /// <summary>
        /// 异步加载
        /// </summary>
        private void AsyncLoadAssets()
        {
            if (null != mURI && mURI.mValid && ResType.AssetsBundle == mURI.mType && null != mURI.mName && null != mABRef && null != mABRef.assetBundle)
            {
                if (mURI.mName != string.Empty)
                {
                    // The request is later polled from IsAssetsLoaded through isDone and progress.
                    mLoadRequest = mABRef.assetBundle.LoadAssetAsync(mURI.mName, typeof(UnityEngine.Object));
                    if(null == mLoadRequest)
                    {
                        string prefix = "Load Item Error: Path=";
                        Debug.LogError(prefix+string.Format("{0}, Name={1}", mURI.mPath, mURI.mName));
                    }
                }
            }
            else
            {
                string prefix = "Load Item Error: ";
                if (null == mURI) Debug.LogError(prefix+"mURI is null");
                else if (false == mURI.mValid) Debug.LogError(prefix+"mURI is inValid");
                else if (ResType.AssetsBundle != mURI.mType) Debug.LogError(prefix+"mURI is not assetbundle");
                else if (null == mURI.mName) Debug.LogError(prefix+"mURI has no asset name");
                else if (null == mABRef) Debug.LogError(prefix+"ABRef is null");
                else if (null == mABRef.assetBundle) Debug.LogError(prefix+"ABRef.assetBundle is null");
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public bool IsLoadFinish()
        {
            return mLoaded;
        }

        /// <summary>
        /// Drives one item's load and returns its progress from 0 to 1. ResDownLoadHelper.Tick
        /// calls it on every tick, but only once the item is downloaded.
        /// </summary>
        public float IsAssetsLoaded(bool loadAsync)
        {
            if (mLoaded) return 1.0f;

            float progress = 0.0f;

            // Resource URIs load synchronously on the first call, whether or not async loading was
            // requested.
            if (mURI.mValid && ResType.Resource == mURI.mType)
            {
                LoadResource();
                mLoaded = true;
                progress = 1.0f;

            }
            else if (loadAsync)
            {
                // The request is issued once; later ticks only poll it.
                if(!mRequestBegin)
                {
                    AsyncLoadAssets();
                    mRequestBegin = true;
                }

                if (null != mLoadRequest)
                {
                    if (!mLoadRequest.isDone)
                    {
                        mLoaded = false;
                        progress = mLoadRequest.progress;
                    }
                    else
                    {
                        mLoaded = true;
                        progress = 1.00f;

                        if (null == mLoadRequest.asset)
                        {
                            string fmt = "Load asset {0}.{1} error";
                            Debug.LogError(string.Format(fmt, mURI.mName, mURI.mPath));
                        }
                    }
                }
                else
                {
                    // With no request (empty name or failed preconditions) the item reports 1 but
                    // never marks itself loaded. An async tick therefore treats it as done while
                    // IsLoadFinish stays false.
                    mLoaded = false;
                    progress = 1.0f;
                }
            }
            else
            {
                // Sync mode loads the asset fully within this call and marks it loaded even when
                // the load failed.
                SyncLoadAssets();
                mLoaded = true;
                progress = 1.0f;
            }

            return progress;
        }

        /// <summary>
        /// Parses the URI and, for bundle URIs, looks up the bundle reference under the given path
        /// type. It returns false for an unparseable URI, and then no ABRef is taken.
        /// </summary>
        public bool Start(string uri, ABPathType pType)
        {
            mURI = new ResURI(uri);

            if (mURI.mValid)
            {
                if(ResType.AssetsBundle == mURI.mType)
                {
                    mABRef = ABContainer.GetABRef(mURI.mPath, pType);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the synchronously loaded asset if there is one, otherwise the async request's
        /// asset, otherwise null.
        /// </summary>
        public UnityEngine.Object GetObject()
        {
            if (null != mSyncAsset) return mSyncAsset;

            if (null != mLoadRequest) return mLoadRequest.asset;

            return null;
        }

        /// <summary>
        /// Only bundle items hold a reference to give back; Resource and File items need no
        /// release.
        /// </summary>
        public void Free()
        {
            if(mURI.mValid && (ResType.AssetsBundle == mURI.mType))
            {
                if(null!=mABRef)
                {
                    mABRef.RemoveRefCnt();
                }
            }
        }

    }

    /// <summary>
    /// Loads one batch of URIs at a time per instance and reports combined progress. Set the path
    /// type, auto-unload and async mode before calling StartDownload.
    /// </summary>
    public class ResDownLoadHelper
    {
        /// <summary>
        /// False by default, so items load synchronously, one per tick.
        /// </summary>
        private bool mAsyncLoad;
        private ABPathType mABPathType;
        /// <summary>
        /// When true, which is the default, ABContainer.NotifyUnload runs after each finished
        /// batch.
        /// </summary>
        private bool mAutoUnload;

        /// <summary>
        /// Keyed by URI string. It is non-null exactly while a batch is in progress, which is how
        /// InnerStartDownload rejects overlapping starts.
        /// </summary>
        private Dictionary<string, LoadItem> mLoadItemDic;

        private OnAllLoadFinish mNotify;
        private OnLoadProgressChagne mProgressNotify;
        private ObjCache.CacheType mCacheType;

        /// <summary>
        /// Download-phase share of progress, up to 0.2. mProgress_1 is the load-phase share, up to
        /// 0.8, so Progress runs from 0 to 1.
        /// </summary>
        private float mProgress_0;
        private float mProgress_1;

        public float Progress{get{ return mProgress_0+mProgress_1;}}

        public ResDownLoadHelper()
        {
            mAutoUnload = true;
        }

        public void SetABPathType(ABPathType pType)
        {
            mABPathType = pType;
        }

        public void SetAutoUnload(bool auto)
        {
            mAutoUnload = auto;
        }

        public void SetAsyncLoad()
        {
            mAsyncLoad = true;
        }

        public void StartDownload(string[] uriList, OnAllLoadFinish notify, OnLoadProgressChagne progressNotify)
        {
            mNotify = notify;
            mProgressNotify = progressNotify;
            InnerStartDownload(uriList);
        }
        /// <summary>
        /// Same as StartDownload, but it also sets the cache type the finished batch is pushed
        /// into; StartDownload leaves the previous cache type in place.
        /// </summary>
        public void StartDownloadCache(
            string[] uriList, 
            OnAllLoadFinish notify, 
            OnLoadProgressChagne progressNotify,
            ObjCache.CacheType cacheType)
        {
            mCacheType = cacheType;
            mNotify = notify;
            mProgressNotify = progressNotify;
            InnerStartDownload(uriList);
        }
        private void InnerStartDownload(string[] uriList)
        {
            // A call while a batch is still running, or with a null list, does nothing. A null
            // list never starts the ticker, so notify is never called.
            if(null == mLoadItemDic)
            {
                if(null != uriList)
                {
                    mLoadItemDic = new Dictionary<string, LoadItem>();

                    // An empty list still starts the ticker; the first Tick sees zero items,
                    // finishes at once and calls notify.
                    foreach (string uri in uriList)
                    {
                        LoadItem item = new LoadItem();
                        // Invalid URIs are logged and skipped, so they do not count toward the
                        // total or block completion.
                        if (item.Start(uri, mABPathType))
                        {
                            // A duplicate URI keeps the first item and releases the extra one.
                            if (mLoadItemDic.ContainsKey(uri)) item.Free();
                            else mLoadItemDic.Add(uri, item);
                        }
                        else
                        {
                            string fmt = "parse load uri :{0} error";
                            fmt = string.Format(fmt, uri);
                            Debug.LogError(fmt);
                        }
                    }
                    //启动ticker
                    Ticker.BeginTick(Tick);
                }
            }
        }

        /// <summary>
        /// Runs on each tick while a batch is active. It sums progress over the items and fires the
        /// progress callback on change. On completion it stops ticking, publishes the items to
        /// ObjCache around the notify callback, and releases whatever the cache did not take.
        /// </summary>
        private void Tick()
        {
            if(null != mLoadItemDic)
            {
                int total = mLoadItemDic.Count;

                bool finish = true;

                float progress_0 = 0.0f;
                float progress_1 = 0.0f;

                int loadedCnt = 0;
                foreach(LoadItem item in mLoadItemDic.Values)
                {
                    if(false == item.Downloaded)
                    {
                        float cur = item.ABRef.assetBundleProgress;
                        // Each item not yet downloaded adds its bundle progress scaled to its
                        // 0.2/total share; with 4 items, one at 0.5 adds 0.5/4*0.2 = 0.025.
                        progress_0 += cur/total*0.2f;
                        finish = false;
                    }
                    else
                    {
                        bool loadFinish = item.IsLoadFinish();

                        float cur = item.IsAssetsLoaded(mAsyncLoad);
                        loadedCnt ++;

                        // Any downloaded item sets the download share to its full 0.2.
                        progress_0 = 0.20f;
                        // Load share: with 4 items each at 1.0, the sum is 4 × 1/4 × 0.8 = 0.8.
                        progress_1 += cur/total*0.8f;

                        if (mAsyncLoad)
                        {
                            if (cur < 1.0f)
                            {
                                finish = false;
                            }
                        }
                        else
                        {
                            // In sync mode, the first item not yet loaded is loaded inside
                            // IsAssetsLoaded just above, and then the loop stops, so each tick
                            // loads at most one asset. Completion is allowed only when that item
                            // was the last one. With 3 items, ticks one and two break early with
                            // finish false, and tick three loads the third item and finishes.
                            if (!loadFinish)
                            {
                                if (loadedCnt!=total) finish = false;
                                break;//sync
                            }
                        }
                    }
                }

                // The callback fires only when a share changed, not on every tick.
                if (mProgress_0 != progress_0 || mProgress_1 != progress_1)
                {
                    mProgress_0 = progress_0;
                    mProgress_1 = progress_1;

                    if (null != mProgressNotify)
                    {
                        mProgressNotify(this.Progress);
                    }
                }
                

                if (finish)
                {
                    //end
                    Ticker.EndTick(Tick);

                    // Returns whether ObjCache took the items; if it did, they are not freed here.
                    bool bCacheRelease = ObjCache.PushCacheObj(mLoadItemDic, mCacheType);
                    if (null != mNotify)
                    {
                        // The notify callback runs after the push and before PopCacheObj. It is
                        // then cleared, so it fires once per batch.
                        mNotify();
                        mNotify = null;
                    }
                    mProgressNotify = null;
                    ObjCache.PopCacheObj();

                    if(!bCacheRelease)
                    {
                        foreach (LoadItem item in mLoadItemDic.Values)
                        {
                            item.Free();
                        }
                        mLoadItemDic.Clear();
                    }
                    // Clearing the dictionary lets the same helper start a new batch.
                    mLoadItemDic = null;

                    if (mAutoUnload)
                    {
                        ABContainer.NotifyUnload();
                    }
                }
            }
        }

    }

    /// <summary>
    /// 统一解析URI
    /// URI=scheme:path/assetName
    /// Path=scheme:path/
    /// </summary>
    public class ResURI
    {
        /// <summary>
        /// False until SetURI fully succeeds. A bundle URI without the bundle extension keeps mURI
        /// and mType set but stays invalid.
        /// </summary>
        public bool mValid;
        public string mURI;
        public ResType mType;
        public string mPath;
        /// <summary>
        /// Asset name inside the bundle. It is empty when the URI ends at the bundle path, and null
        /// for Resource and File URIs.
        /// </summary>
        public string mName;

        public ResURI()
        {
            mValid = false;
        }

        public ResURI(string uri)
        {
            SetURI(uri);
        }

        public void SetURI(string uri)
        {
            mValid = false;
            if (null == uri || uri == string.Empty) return;

            // Callers write "scheme:path" (e.g. "b:CSV/CSVTables.unity3d/MainAsset"); the
            // "scheme://path" form parses too, and a bare name is a Resources path.
            int index = uri.IndexOf(':');
            string scheme = -1 == index ? ClientDef.resRes : uri.Substring(0, index);
            // The "://" form skips three characters after the scheme, otherwise one is skipped;
            // with no colon at all the whole string is the path.
            int skip = uri.IndexOf("://") == index ? 3 : 1;
            string path = -1 == index ? uri : uri.Substring(index + skip);

            // Scheme matching uses Contains, so any scheme string containing one of these heads is
            // accepted.
            if (scheme.Contains(ClientDef.resURIHead) || scheme.Contains(ClientDef.patchURIHead))
            {
                mURI = uri;
                mType = ResType.AssetsBundle;
                // The bundle path ends just after the last case-insensitive occurrence of
                // ClientDef.abL.
                int dotIdx = path.ToLower().LastIndexOf(ClientDef.abL);

                if (-1 == dotIdx) return;

                dotIdx += ClientDef.abL.Length;
                if (0 == dotIdx) return;

                mPath = path.Substring(0, dotIdx);
                if (path.Length > dotIdx + 1)
                {
                    // One character after the bundle path is skipped as the separator, so a
                    // trailing separator alone gives an empty name.
                    mName = path.Substring(dotIdx + 1, path.Length - dotIdx - 1);
                }
                else
                {
                    mName = string.Empty;
                }
            }
            else if (scheme.Contains(ClientDef.resRes) || scheme.Contains(ClientDef.fileRes))
            {
                mURI = uri;
                // When both heads occur in the scheme, Resource wins.
                mType = scheme.Contains(ClientDef.resRes) ? ResType.Resource : ResType.File;
                mPath = path;
            }
            else
            {
                return;
            }

            mValid = true;
        }
    }
    /// <summary>
    /// Loads one UI scene at a time from an asset bundle fetched over WWW; all of its state is
    /// static.
    /// </summary>
    public class UISceneLoader
    {
        private static string mCurSceneName;
        private static AssetBundle mAssetBundle;

        public static void LoadScene(string sceneName)
        {
            // Switching to a different scene first unloads the previous bundle; reloading the same
            // name keeps the current one.
            if (mCurSceneName != sceneName)
            {
                NotifyUnload();
            }

            mCurSceneName = sceneName;

            string uri = string.Format("w-asset://uiscene/{0}.asset", mCurSceneName);
            // The URI is resolved against the path type of the UI scene group.
            string fullURL = ABContainer.GetFullURL(uri, ABContainer.GetABPathType(ResGroup.UISceneGroup));

            CoroutineUtil.StartWWW(new WWW(fullURL), NotifySceneWWWDone);
        }

        public static void NotifyUnload()
        {
            mCurSceneName = string.Empty;

            if (mAssetBundle)
            {
                // Unload(true) also destroys objects loaded from the bundle.
                mAssetBundle.Unload(true);
                mAssetBundle = null;
            }
        }

        private static void NotifySceneWWWDone(WWW www)
        {
            // On error nothing is loaded, and mCurSceneName keeps the requested name.
            if (string.IsNullOrEmpty(www.error))
            {
                mAssetBundle = www.assetBundle;
                // The scene is added by name on top of the current one, and the bundle stays
                // referenced in mAssetBundle until NotifyUnload.
                Application.LoadLevelAdditive(mCurSceneName);
            }
        }
    }
}
