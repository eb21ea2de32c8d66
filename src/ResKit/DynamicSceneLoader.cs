/*
 * Loads a scene packed in an AssetBundle in three asynchronous stages chained by callbacks.
 * LoadScene fetches a tab-separated config file, and the config handler turns its lines into
 * dependency bundle paths for ObjCache. Once those are in, the scene bundle itself is fetched and
 * the scene opened with SceneManager. Each stage reports progress as OnLoadingProgressChanage
 * events. All state sits in static fields that later callbacks read, so one load is tracked at a
 * time and a new LoadScene redirects callbacks still pending. LoadScene uses the flat LoadByBundle
 * handler, while the LoadByDepth handler loads groups deepest-first.
 */
using System;
using System.Collections.Generic;
using GameBase;
using LocalGame.Event;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ResKit
{
    public class DynamicSceneLoader
    {
        static SceneType mSceneType;
        static string mCurSceneName;
        /// <summary>
        /// Bundle of the scene last loaded. While it is set, loading the same name again skips the
        /// scene-bundle download and opens the scene directly.
        /// </summary>
        static AssetBundle mAssetBundle;
        /// <summary>
        /// Set only in NotifySceneWWWDone and read by Tick to label its progress events.
        /// </summary>
        static LoadingProgressType mLoadingType;

        public static void LoadScene(SceneType sceneType, string sceneName)
        {
            // Switching to another name unloads the previous scene bundle first. Repeating the
            // same name keeps it, so the scene-bundle download can be skipped.
            if (mCurSceneName != sceneName)
                NotifyUnload();
            mSceneType = sceneType;
            mCurSceneName = sceneName;

            string url = string.Empty;
            string fullURL = string.Empty;

            if (mSceneType == SceneType.LocalGame)
            {
                // Example: sceneName "Town" gives "sence_town.config". For UI with UIDirName
                // "Main", the path is "ui/main/ui_main_town.config". Scene types other than these
                // two fetch nothing.
                url = string.Format("sence_{0}.config", sceneName.ToLower());
                fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                CoroutineUtil.StartWWW(new WWW(fullURL), NotifyConfigWWWDone2);
            }
            else if (mSceneType == SceneType.UI)
            {
                url = string.Format("ui/{0}/ui_{0}_{1}.config", ClientDef.UIDirName.ToLower(), sceneName.ToLower());
                fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                CoroutineUtil.StartWWW(new WWW(fullURL), NotifyConfigWWWDone2);
            }
        }

        public static void NotifyUnload()
        {
            // Unload(false) leaves objects of an already opened scene alive. Dropping the
            // reference makes the next load download the scene bundle again.
            mCurSceneName = string.Empty;
            if (mAssetBundle)
            {
                mAssetBundle.Unload(false);
                mAssetBundle = null;
            }
        }

        #region LoadByDepth
        static void NotifyConfigWWWDone(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                string content = www.text;
                List<List<string>> urlList = new List<List<string>>();
                string[] lines = content.Split('\n');
                int curDepth = 0;
                foreach (string line in lines)
                {
                    // Each usable line is "depth<TAB>name", with the bundle name taken from
                    // between the first and second dot. For example, "2\ta.b.c" gives depth 2 and
                    // "bundles/b". Lines without exactly one tab are skipped.
                    string[] data = line.Trim().Split('\t');
                    if (data.Length == 2)
                    {
                        int depth = CastUtil.ParseInt(data[0].Trim());
                        string url = string.Empty;
                        string[] resource = data[1].Split('.');
                        if (resource.Length >= 2)
                        {
                            url = resource[1].Trim();
                        }
                        // A new group opens whenever the depth differs from the previous line, so
                        // only runs of adjacent equal depths share a group. Depths 1, 1, 2, 1 make
                        // three groups.
                        if (curDepth != depth || urlList.Count == 0)
                        {
                            urlList.Add(new List<string>());
                        }
                        string fullURL = string.Format("bundles/{0}", url);
                        urlList[urlList.Count - 1].Add(fullURL);
                        curDepth = depth;
                    }

                }
                // Loading starts at the last group and walks back to index 0. With no usable
                // lines, the index is -1 and the scene bundle is fetched at once.
                LoadResByDepth(urlList, urlList.Count - 1);
            }
            else
            {
                Debug.LogError("load config error, url:" + www.url + " error is :" + www.error);
            }
        }

        static void LoadResByDepth(List<List<string>> urlList, int idx)
        {
            if (idx < urlList.Count && idx >= 0)
            {
                ObjCache.StartDownload(urlList[idx].ToArray(),
                    () => //load done
                    {
                        // The next group starts only after this one finishes, so groups never
                        // download in parallel.
                        LoadResByDepth(urlList, idx - 1);
                    },
                    (progress) =>
                    {
                        // Overall progress counts the groups after idx as done and the current
                        // group by its fraction. Example: group sizes 2, 3 and 5 at idx 1 with
                        // progress 0.5 give (5 + 1.5) / 10 = 0.65.
                        float curNum = 0.0f;
                        float total = 0.0f;
                        for (int i = 0; i < urlList.Count; ++i)
                        {
                            if (i > idx)
                            {
                                curNum += urlList[i].Count;
                            }
                            else if (i == idx)
                            {
                                curNum += urlList[i].Count * progress;
                            }
                            total += urlList[i].Count;
                        }
                        LoadingProgressType loadingProgressType = mSceneType == SceneType.LocalGame ? LoadingProgressType.GameLoad : LoadingProgressType.UILoad;
                        Gameplay.GameFlow.GetEventCenter().Trigger<OnLoadingProgressChanage>(
                            loadingProgressType,
                            total > 0.0f ? curNum / total : 0.0f);
                    },
                    ObjCache.CacheType.ASSET_BUNDLE,
                    ABContainer.GetABPathType(ResGroup.Sence),
                    true
                );
            }
            else
            {
                // An idx below 0 means every group is in. The scene bundle is then fetched, unless
                // one is still held from an earlier load of the same name.
                if (mAssetBundle == null)
                {
                    string url = string.Empty;
                    string fullURL = string.Empty;

                    if (mSceneType == SceneType.LocalGame)
                    {
                        url = string.Format("scene/{0}.unity3d", mCurSceneName.ToLower());
                        fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                    }
                    else if (mSceneType == SceneType.UI)
                    {
                        url = string.Format("ui/{0}/hotupdate_scene/{1}.unity3d", ClientDef.UIDirName.ToLower(), mCurSceneName.ToLower());
                        fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                    }
                    CoroutineUtil.StartWWW(new WWW(fullURL), NotifySceneWWWDone);
                }
                else
                {
                    SceneManager.LoadScene(mCurSceneName, LoadSceneMode.Single);
                }
            }
        }

        static void NotifySceneWWWDone(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                mAssetBundle = www.assetBundle;
                // LocalGame replaces every open scene, while UI is added on top. Tick then reports
                // the async progress until the load is done.
                if (mSceneType == SceneType.LocalGame)
                {
                    mProgress = SceneManager.LoadSceneAsync(mCurSceneName, LoadSceneMode.Single);
                    mLoadingType = LoadingProgressType.GameLoad;
                    Ticker.BeginTick(Tick);
                }
                else if (mSceneType == SceneType.UI)
                {
                    mProgress = SceneManager.LoadSceneAsync(mCurSceneName, LoadSceneMode.Additive);
                    mLoadingType = LoadingProgressType.UILoad;
                    Ticker.BeginTick(Tick);
                }
            }
            else
            {
                // On failure no scene is opened, and no further progress event is raised for this
                // load.
                Debug.LogError("load scene error, url:" + www.url + " error is :" + www.error);
            }
        }

        #endregion

        #region LoadByBundle
        static void NotifyConfigWWWDone2(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                string content = www.text;

                List<string> urlList = new List<string>();
                string[] lines = content.Split('\n');
                foreach (string line in lines)
                {
                    // Same line format as NotifyConfigWWWDone, but every bundle goes into one flat
                    // list without depth groups.
                    string[] data = line.Trim().Split('\t');
                    if (data.Length == 2)
                    {
                        int depth = CastUtil.ParseInt(data[0].Trim());
                        string url = string.Empty;
                        string[] resource = data[1].Split('.');
                        if (resource.Length >= 2)
                        {
                            url = resource[1].Trim();
                        }
                        // 去掉atlas后缀
                        string atlas = ".spriteatlasbase";
                        int index = url.IndexOf(atlas);
                        if (index != -1)
                        {
                            url = url.Substring(0, index + atlas.Length);
                        }

                        string fullURL = string.Format("bundles/{0}", url);
                        // List.IndexOf is a linear search. Duplicates are dropped while first-seen
                        // order is kept, so a bundle named on several lines is requested once.
                        if (urlList.IndexOf(fullURL) == -1)
                        {
                            urlList.Add(fullURL);
                        }
                    }

                }
                LoadBundle(urlList);
            }
            else
            {
                Debug.LogError("load config error, url:" + www.url + " error is :" + www.error);
            }
        }

        static void LoadBundle(List<string> urlList)
        {
            // All bundles are requested in one ObjCache call, so the progress it reports already
            // covers the whole load and is forwarded unchanged.
            ObjCache.StartDownload(urlList.ToArray(),
                () => //load done
                {
                    // load scene
                    if (mAssetBundle == null)
                    {
                        string url = string.Empty;
                        string fullURL = string.Empty;

                        if (mSceneType == SceneType.LocalGame)
                        {
                            url = string.Format("scene/{0}.unity3d", mCurSceneName.ToLower());
                            fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                        }
                        else if (mSceneType == SceneType.UI)
                        {
                            url = string.Format("ui/{0}/hotupdate_scene/{1}.unity3d", ClientDef.UIDirName.ToLower(), mCurSceneName.ToLower());
                            fullURL = ABContainer.GetFullURL(url, ABContainer.GetABPathType(ResGroup.Sence));
                        }
                        CoroutineUtil.StartWWW(new WWW(fullURL), NotifySceneWWWDone);
                    }
                    else
                    {
                        // The scene bundle is still held from an earlier load, so the scene opens
                        // synchronously. UI scenes are added with Additive, and other types
                        // replace the open scenes.
                        SceneManager.LoadScene(mCurSceneName, mSceneType == SceneType.UI ? LoadSceneMode.Additive : LoadSceneMode.Single);
                    }
                },
                (progress) =>
                {
                    LoadingProgressType loadingProgressType = mSceneType == SceneType.LocalGame ? LoadingProgressType.GameLoad : LoadingProgressType.UILoad;
                    Gameplay.GameFlow.GetEventCenter().Trigger<OnLoadingProgressChanage>(
                        loadingProgressType,
                        progress);
                },
                ObjCache.CacheType.ASSET_BUNDLE,
                ABContainer.GetABPathType(ResGroup.Sence),
                true
            );
        }

        /// <summary>
        /// Assigned in NotifySceneWWWDone just before Tick is registered, so Tick always finds it
        /// set.
        /// </summary>
        private static AsyncOperation mProgress;
        static void Tick()
        {
            Gameplay.GameFlow.GetEventCenter().Trigger<OnLoadingProgressChanage>(mLoadingType, mProgress.progress);
            // Tick removes itself once the scene has loaded. The final event carries the progress
            // Unity reports at that point.
            if (mProgress.isDone)
            {
                Ticker.EndTick(Tick);
            }
        }
        #endregion
    }
}
