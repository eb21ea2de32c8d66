/*
 * Keeps a registry of UIAtlas objects, keyed by atlas name and filled from downloaded bundles.
 * LoadAtlasByType walks the URL list for one atlas type in batches. Each finished batch registers
 * its atlases through HandleLoadAtlas before the next batch is requested. UnloadAtlasByType calls
 * the disconnect callbacks of a type's atlases and then drops them. SetIcon resolves an
 * "atlas+sprite" string, starting a one-atlas download through LoadAtlasByName when the atlas is
 * missing, while atlases of type EIcon are reference counted per name through SetIcon and the
 * sprite enable and disable hooks.
 */
using UnityEngine;
using Gameplay;
using System.Collections;
using System.Collections.Generic;
using LocalGame.Event;

namespace ResManage
{
    public class AtlasManager 
        : ObNPMemberBase
    {
        /// <summary>
        /// Batch size: the most URLs handed to one StartDownload call while loading by type, copied
        /// into mDownloadCount.
        /// </summary>
        const int downloadMaxCount = 3;
        /// <summary>
        /// Sprite name given to a sprite whose icon string is null or empty in SetIcon, which also
        /// hides that sprite.
        /// </summary>
        public const string EmptyIconName = "kong";
        /// <summary>
        /// Atlas groups; the numeric values are compared with the Type column read from UIResCsv,
        /// and ECount sizes the per-type load marks.
        /// </summary>
        public enum AtlasType
        {
            EStart = 0,
            EGame,
            EShare,
            EHall,
            ENewbie,
            Login,
            Common,
            EGuide,
            ERecharge,
            EMap,
            EIcon,
            EFirstRecharge,
            ECount
        };

        public enum ContainerType
        {
            AtlasContainer = 0,
            URLItem
        }

        /// <summary>
        /// A registered atlas plus the disconnect callbacks of everyone who took a reference
        /// through GetAtlasRefByName; UnloadAtlasByType calls and clears them.
        /// </summary>
        public class AtlasItem
        {
            public UIAtlas mAtlas;
            public AtlasType mAtlasType;
            public List<AtlasDisconnCallback> mCallbackList = new List<AtlasDisconnCallback>();
        }

        /// <summary>
        /// One downloadable bundle; ContainerType tells StartLoadAtlas whether the cached object is
        /// an AtlasContainer holding several atlases or a GameObject carrying one UIAtlas.
        /// </summary>
        public class URLItem
        {
            public string URL;
            public string AtlasName;
            public AtlasType Type;
            public ContainerType ContainerType;
        }

        public delegate void DownloadCallback();
        public delegate void AtlasDisconnCallback();
        public delegate void DownloadAtlasCallback(UISprite sprite, string icon);

        private static AtlasManager instance;
        /// <summary>
        /// Created on first access, and Init runs before the instance is returned because every
        /// other member relies on the dictionaries and the mark array it allocates.
        /// </summary>
        public static AtlasManager Instance
        {
            get
            {
                if (instance == null)
                {
                  
                    instance = new AtlasManager();
                    instance.Init();
                }

                return instance;
            }
        }

        /// <summary>
        /// Sprites parked by DelaySetAtlas, keyed by atlas name, handed their atlas by
        /// HandleLoadAtlas when that atlas registers.
        /// </summary>
        Dictionary<string, List<UISprite>> mDicTimerAtlasSprite = new Dictionary<string, List<UISprite>>();

        int mDownloadCount = downloadMaxCount;

        /// <summary>
        /// Sprites waiting on a download keyed by the full "atlas+sprite" string; while a key is
        /// present its download is in flight, so only the first request for that icon calls
        /// LoadAtlasByName.
        /// </summary>
        Dictionary<string, List<UISprite>> mDicDynamicIconSprite = new Dictionary<string, List<UISprite>>();
        /// <summary>
        /// Atlas names that LoadAtlasByName takes out of this list once that atlas has loaded.
        /// </summary>
        List<string> mToBeRemove = new List<string>();
        private Dictionary<string, AtlasItem> mDicAtlas;
        /// <summary>
        /// Reference counts of EIcon atlases by atlas name; an entry is removed when its atlas is
        /// unloaded by count.
        /// </summary>
        private Dictionary<string, int> mDicAtlasLoaded;
        private List<URLItem> mURLList;
        /// <summary>
        /// While true, counts reaching zero keep their atlas loaded; SetLockIconFlag(false) later
        /// releases those atlases.
        /// </summary>
        private bool mLockIconAtlasFlag = false;
        /// <summary>
        /// One flag per AtlasType, set when a type load starts rather than when it finishes, so a
        /// repeat call does not download the same type again.
        /// </summary>
        private bool[] mLoadMarkList;
        void Init()
        {
            mDicAtlas = new Dictionary<string, AtlasItem>();
            mDicAtlasLoaded = new Dictionary<string, int>();
            mURLList = new List<URLItem>();
            // This entry has no AtlasName and keeps the default ContainerType AtlasContainer, so
            // its bundle is read as a container of several atlases.
            mURLList.Add(new URLItem() { URL = string.Format(AssetPath.BaseUIRoot, ClientDef.UIDirName), Type = AtlasType.EFirstRecharge });

            mLoadMarkList = new bool[(int)AtlasType.ECount];
            for (int i = 0; i < mLoadMarkList.Length; ++i)
            {
                mLoadMarkList[i] = false;
            }
        }

        /// <summary>
        /// Appends one URLItem per UIResCsv row, each read as a single-atlas GameObject; every call
        /// appends again without checking for entries already present.
        /// </summary>
        public void LoadDynamicAtlasURL()
        {
            foreach (var data in UIResCsv.Instance.Dic.Values)
            {
                string atlasName = data.AtlasName;
                string url = data.Bundles;
                AtlasType type = (AtlasType)data.Type;

                mURLList.Add(new URLItem()
                {
                    URL = url,
                    Type = type,
                    AtlasName = atlasName,
                    ContainerType = ContainerType.URLItem,
                });
            }
        }

        /// <summary>
        /// An already marked type only calls back, even if its first load is still downloading.
        /// Otherwise the type is marked and the first batch is taken. Example: with five matching
        /// entries and a batch size of three, the batch holds three URLs and index stops on the
        /// fourth match, where StartLoadAtlas resumes.
        /// </summary>
        public void LoadAtlasByType(AtlasType type,DownloadCallback callback)
        {
            if (mLoadMarkList[(int)type])
            {
                if (callback != null)
                {
                    callback();
                }

                return;
            }
            else
            {
                mLoadMarkList[(int)type] = true;
            }
            
            List<string> urlList = new List<string>();
            List<ContainerType> containerTypeList = new List<ContainerType>();
            int index = 0;
            for (index = 0; index < mURLList.Count; ++index)
            {
                if (mURLList[index].Type == type)
                {
                    // Checked before adding, so the break leaves index on the first matching entry
                    // not yet taken rather than past it.
                    if (urlList.Count == mDownloadCount)
                    {
                        break;
                    }

                    urlList.Add(mURLList[index].URL);
                    containerTypeList.Add(mURLList[index].ContainerType);
                }
            }

            if (index == mURLList.Count)
            {
                index = mURLList.Count;
            }

            // The lambda captures index after the loop has ended, so it sees the resume position
            // computed above.
            ResKit.ObjCache.StartDownload(urlList.ToArray(), () => {
                StartLoadAtlas(containerTypeList,urlList,type,mURLList,index,callback);
            },null,ResKit.ObjCache.CacheType.ECacheFile,ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
        }

        /// <summary>
        /// Registers the atlases of one finished batch, then requests the next batch of the same
        /// type from index, chaining downloads until no match remains. urlList is mURLList itself,
        /// so entries appended meanwhile by LoadDynamicAtlasURL are seen by later batches.
        /// </summary>
        private void StartLoadAtlas(List<ContainerType> containerTypes, List<string> urls, AtlasType type, List<URLItem> urlList, int index,DownloadCallback callback)
        {
            for (int i = 0; i < urls.Count; ++i)
            {
                string url = urls[i];
                ContainerType containType = containerTypes[i];
                switch (containType)
                {
                    case ContainerType.AtlasContainer:
                        {
                            // A missing or differently typed cached object skips this URL without
                            // logging.
                            AtlasContainer container = ResKit.ObjCache.GetObj(url) as AtlasContainer;
                            if (container == null)
                            {
                                continue;
                            }

                            foreach (var atlas in container.AtalasList)
                            {
                                if (atlas == null)
                                {
                                    continue;
                                }

                                HandleLoadAtlas(atlas, type);
                            }
                        }
                        break;
                    case ContainerType.URLItem:
                        {
                            GameObject container = ResKit.ObjCache.GetObj(url) as GameObject;
                            if (container == null)
                            {
                                // Sprites parked under the URL's last path segment are dropped;
                                // the key starts at the '/', so "ui/icons" gives "/icons".
                                string atlasName = url.Substring(url.LastIndexOf('/'));
                                if (mDicTimerAtlasSprite.ContainsKey(atlasName))
                                {
                                    mDicTimerAtlasSprite.Remove(atlasName);
                                }

                                continue;
                            }

                            UIAtlas atlas = container.GetComponent<UIAtlas>();

                            if (atlas != null)
                            {
                                HandleLoadAtlas(atlas, type);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        break;
                }
            }

            // Entries remain past the last batch, so the next batch of up to mDownloadCount
            // matches is gathered the same way as in LoadAtlasByType.
            if (index < urlList.Count)
            {
                List<string> t_url = new List<string>();
                List<ContainerType> t_containType = new List<ContainerType>();
                int i;
                for (i = index; i < urlList.Count; ++i)
                {
                    if (urlList[i].Type == type)
                    {
                        if (t_url.Count == mDownloadCount)
                        {
                            break;
                        }

                        t_url.Add(urlList[i].URL);
                        t_containType.Add(urlList[i].ContainerType);
                    }
                }

                // i is where the scan stopped: the end of the list, or the first match left for
                // the batch after this one.
                index = i;

                if (t_url.Count > 0)
                {
                    ResKit.ObjCache.StartDownload(t_url.ToArray(), () => {
                        StartLoadAtlas(t_containType, t_url, type,urlList, index,callback);
                    }, null, ResKit.ObjCache.CacheType.ECacheFile, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
                }
                else if(i == urlList.Count && callback != null)
                {
                    // No match remained after index, so loading ends here with the callback but
                    // without the OnLoadedAtlas event.
                    callback();
                }
            }
            else
            {
                if (callback != null)
                {
                    // The scan has passed the end of the list: the caller is told first, then
                    // listeners get OnLoadedAtlas.
                    callback();
                }

                GameBase.gGameMgr.EventCenter.Trigger<OnLoadedAtlas>();
            }
        }

       

        /// <summary>
        /// Adds or overwrites the registry entry for the atlas name, keeping any callbacks already
        /// listed, then gives the atlas to sprites parked by DelaySetAtlas, each registering its
        /// OnAtlasDisconn as a callback.
        /// </summary>
        private void HandleLoadAtlas(UIAtlas atlas,AtlasType type)
        {
            if (!mDicAtlas.ContainsKey(atlas.name))
            {
                AtlasItem item = new AtlasItem();
                item.mAtlas = atlas;
                item.mAtlasType = type;
                mDicAtlas.Add(atlas.name, item);
            }
            else
            {
                mDicAtlas[atlas.name].mAtlasType = type;
                mDicAtlas[atlas.name].mAtlas = atlas;
            }

            if (mDicTimerAtlasSprite.ContainsKey(atlas.name))
            {
                foreach (var sprite in mDicTimerAtlasSprite[atlas.name])
                {
                    sprite.atlas = GetAtlasRefByName(atlas.name, sprite.OnAtlasDisconn);
                }

                // Removed after the loop because the list is being enumerated above.
                mDicTimerAtlasSprite.Remove(atlas.name);
            }
        }

        #region For Initial Atlas
        /// <summary>
        /// Acts only when the type is marked. Every atlas of the type has its disconnect callbacks
        /// called and cleared before it leaves the registry. Keys are gathered first because the
        /// dictionary can't change while it is enumerated.
        /// </summary>
        public void UnloadAtlasByType(AtlasType type)
        {
            if (!mLoadMarkList[(int)type])
            {
                return;
            }
            else
            {
                mLoadMarkList[(int)type] = false;
            }

            List<string> willRemove = new List<string>();

            foreach (var item in mDicAtlas)
            {
                if (item.Value.mAtlasType == type)
                {
                    if (item.Value.mCallbackList.Count > 0)
                    {
                        foreach (var callback in item.Value.mCallbackList)
                        {
                            if (callback != null)
                            {
                                callback();
                            }
                        }

                        item.Value.mCallbackList.Clear();
                    }

                    willRemove.Add(item.Key);
                }
            }

            foreach (var removeItem in willRemove)
            {
                mDicAtlas.Remove(removeItem);
            }

            willRemove.Clear();

            // Once the registry no longer holds these atlases, ResKit is notified and unused Unity
            // assets are unloaded.
            ResKit.ABContainer.NotifyUnload();
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }

		/// <summary>
		/// Unknown names return null without recording the callback; for known names the callback
		/// is added on every call, so one callback can be listed several times.
		/// </summary>
		public UIAtlas GetAtlasRefByName(string name, AtlasDisconnCallback callback)
        {
            if (!mDicAtlas.ContainsKey(name))
            {
                return null;
            }

            AtlasItem item = mDicAtlas[name];

            if (callback != null)
            {
                item.mCallbackList.Add(callback);
            }

            return mDicAtlas[name].mAtlas;
        }

		/// <summary>
		/// Removes one occurrence of the callback; an unknown name or callback leaves everything
		/// unchanged.
		/// </summary>
		public void RemoveAtlasRefByName(string name, AtlasDisconnCallback callback)
        {
            if (!mDicAtlas.ContainsKey(name))
            {
                return;
            }

            AtlasItem item = mDicAtlas[name];
            bool ret = item.mCallbackList.Remove(callback);
        }

        #endregion
        #region For Dynamic Atlas
        /// <summary>
        /// Parks a sprite until HandleLoadAtlas registers atlasName; the same sprite is not parked
        /// twice under one name, and nothing here starts a download.
        /// </summary>
        public void DelaySetAtlas(string atlasName, UISprite sprite)
        {
            if (!mDicTimerAtlasSprite.ContainsKey(atlasName))
            {
                mDicTimerAtlasSprite.Add(atlasName, new List<UISprite>() { sprite });
            }
            else
            {
                if (mDicTimerAtlasSprite[atlasName].IndexOf(sprite) != -1)
                {
                    return;
                }

                mDicTimerAtlasSprite[atlasName].Add(sprite);
            }
        }

        /// <summary>
        /// Setting true only records the lock. Setting false schedules an unload, one fixed update
        /// later, for every atlas whose count is zero or less, and drops those counts at once.
        /// </summary>
        public void SetLockIconFlag(bool flag)
        {
            mLockIconAtlasFlag = flag;

            if (mLockIconAtlasFlag)
            {
                return;
            }

            List<string> removeList = new List<string>();
            foreach (var key in mDicAtlasLoaded.Keys)
            {
                if (mDicAtlasLoaded[key] <= 0)
                {
                    CoroutineUtil.StartCoroutine(DelayUnload(key));
                    removeList.Add(key);
                }
            }

            // Done in a second pass because the key collection can't change during the loop above.
            foreach (var record in removeList)
            {
                mDicAtlasLoaded.Remove(record);
            }
        }

        /// <summary>
        /// Waits for the next fixed update before unloading.
        /// </summary>
        IEnumerator DelayUnload(string param)
        {
            yield return new WaitForFixedUpdate();
            UnloadAtlasImp(param);
        }

        void UnloadAtlasImp(string param)
        {
            if (mDicAtlas.ContainsKey(param))
            {
                bool ret = mDicAtlas.Remove(param);
            }

            ResKit.ABContainer.NotifyUnload();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Returns true when the sprite shows its icon at once, or when an empty icon string hides
        /// it. Returns false on a bad string or while the atlas is still loading. The string must
        /// hold exactly one '+', e.g. "Items+sword" selects sprite "sword" in atlas "Items".
        /// </summary>
        public bool SetIcon(UISprite sprite, string atlasIcon)
        {
            if (sprite == null)
            {
                Debug.LogError("Sprite is null: " + sprite + " ," + atlasIcon);
                return false;
            }

            if (string.IsNullOrEmpty(atlasIcon) || atlasIcon.Length <= 0)
            {
                sprite.spriteName = EmptyIconName;
                sprite.gameObject.SetActive(false);
                return true;
            }

            if (!atlasIcon.Contains("+"))
            {
                Debug.LogError("Atlas name is illegal:" + atlasIcon);
                return false;
            }

            string[] splitStr = atlasIcon.Split('+');
            if (splitStr.Length != 2)
            {
                Debug.LogError("Atlas name is illegal:" + atlasIcon);
                return false;
            }

            // A hit also lists the sprite's OnAtlasDisconn on the atlas, so an unload by type
            // reaches it.
            UIAtlas atlas = GetAtlasRefByName(splitStr[0], sprite.OnAtlasDisconn);

            // Missing atlas: the sprite is hidden and queued under the full icon string, and
            // LoadAtlasByName shows every queued sprite once the bundle arrives.
            if (atlas == null)
            {
                sprite.gameObject.SetActive(false);
                if (!mDicDynamicIconSprite.ContainsKey(atlasIcon))
                {
                    mDicDynamicIconSprite.Add(atlasIcon, new List<UISprite>());
                    mDicDynamicIconSprite[atlasIcon].Add(sprite);
                    LoadAtlasByName(sprite, atlasIcon);
                }
                else
                {
                    if (!mDicDynamicIconSprite[atlasIcon].Contains(sprite))
                    {
                        mDicDynamicIconSprite[atlasIcon].Add(sprite);
                    }
                }

                GameBase.gGameMgr.EventCenter.Trigger<OnLoadingAtlas>(sprite, atlasIcon);
                return false;
            }
            else
            {
                // Only atlases of type EIcon are reference counted. When a sprite moves to a
                // different atlas, the count of its old atlas is released first; a sprite set
                // again on its own atlas is not counted twice.
                UIResCsv.UIResCsvData data = UIResCsv.Instance.GetResDataByName(splitStr[0]);
                if (data != null &&
                    data.Type == (int)AtlasType.EIcon)
                {
                    // Existing hooks are kept, so the counts follow the sprite's later enable and
                    // disable.
                    if (sprite.mEnableCallback == null)
                    {
                        sprite.mEnableCallback = OnUISpriteEnable;
                    }

                    if (sprite.mDisableCallback == null)
                    {
                        sprite.mDisableCallback = OnUISpriteDisEnable;
                    }

                    bool sameAtlas = false;
                    if (sprite.atlas != null)
                    {
                        if (!string.IsNullOrEmpty(sprite.atlas.name))
                        {
                            if (sprite.atlas.name.CompareTo(splitStr[0]) != 0)
                            {
                                UnSetIcon(sprite.atlas.name);
                            }
                            else
                            {
                                sameAtlas = true;
                            }
                        }
                    }

                    // Example: a sprite set to "Items+a" and then "Items+b" leaves Items at 1.
                    // Moving it to "Weapons+c" calls UnSetIcon on Items, dropping it to 0 and
                    // unloading it unless locked, and adds Weapons at 1.
                    string callBackKey = splitStr[0];
                    if (mDicAtlasLoaded.ContainsKey(callBackKey))
                    {
                        if (!sameAtlas)
                        {
                            mDicAtlasLoaded[callBackKey] = mDicAtlasLoaded[callBackKey] + 1;
                        }
                    }
                    else
                    {
                        mDicAtlasLoaded.Add(callBackKey, 1);
                    }
                }

                sprite.gameObject.SetActive(true);
                sprite.atlas = atlas;
                sprite.spriteName = splitStr[1];
                return true;
            }
        }

        /// <summary>
        /// Decrements the EIcon count. At zero or below the atlas is unloaded and its count
        /// forgotten, unless the lock flag is set, in which case the count stays for
        /// SetLockIconFlag(false) to release.
        /// </summary>
        public void UnSetIcon(string atlasName)
        {
            if (!mDicAtlasLoaded.ContainsKey(atlasName))
            {
                return;
            }

            mDicAtlasLoaded[atlasName] = mDicAtlasLoaded[atlasName] - 1;
            if (mDicAtlasLoaded[atlasName] <= 0 &&
                !mLockIconAtlasFlag)
            {
                UnloadAtlasByName(atlasName);
                var ret = mDicAtlasLoaded.Remove(atlasName);
            }
        }

        /// <summary>
        /// A counted sprite that becomes enabled counts again while its atlas is loaded. When the
        /// atlas has been unloaded in the meantime, the sprite is queued for the reload this starts.
        /// </summary>
        public void OnUISpriteEnable(UISprite sprite)
        {
            if (!mDicAtlas.ContainsKey(sprite.AtlasName))
            {
                // Rebuilt from the sprite's current atlas and sprite names in the same
                // "atlas+sprite" form SetIcon uses, so both share one download queue entry.
                string iconFullName = sprite.AtlasName + "+" + sprite.spriteName;
                if (!mDicDynamicIconSprite.ContainsKey(iconFullName))
                {
                    mDicDynamicIconSprite.Add(iconFullName, new List<UISprite>() { sprite });
                    LoadAtlasByName(sprite, iconFullName);
                }
                else if (!mDicDynamicIconSprite[iconFullName].Contains(sprite))
                {
                    mDicDynamicIconSprite[iconFullName].Add(sprite);
                }
                GameBase.gGameMgr.EventCenter.Trigger<OnLoadingAtlas>(sprite, iconFullName);
            }
            else if (mDicAtlasLoaded.ContainsKey(sprite.AtlasName))
            {
                mDicAtlasLoaded[sprite.AtlasName] = mDicAtlasLoaded[sprite.AtlasName] + 1;
            }
        }

        /// <summary>
        /// Releases one count; atlases with no count entry are ignored by UnSetIcon.
        /// </summary>
        public void OnUISpriteDisEnable(UISprite sprite)
        {
            UnSetIcon(sprite.AtlasName);
        }

        /// <summary>
        /// Downloads the bundle that UIResCsv lists for the atlas part of iconFullName, registers
        /// its UIAtlas as EIcon, and shows every sprite queued under iconFullName with the sprite
        /// part. A failed download just drops the queue, leaving those sprites hidden.
        /// </summary>
        public void LoadAtlasByName(UISprite sprite, string iconFullName)
        {
            string[] splitStr = iconFullName.Split('+');
            string url = UIResCsv.Instance.GetBundleByName(splitStr[0]);
            ResKit.ObjCache.StartDownload(new string[] { url }, () =>
            {
                var tmpObj = ResKit.ObjCache.GetObj(url) as GameObject;
                if (tmpObj == null)
                {
                    mDicDynamicIconSprite.Remove(iconFullName);
                    return;
                }

                UIAtlas atlas = tmpObj.GetComponent<UIAtlas>();


                if (atlas != null)
                {
                    HandleLoadAtlas(atlas, AtlasType.EIcon);
                }
                int index = mToBeRemove.IndexOf(atlas.name);
                if (index != -1)
                {
                    mToBeRemove.RemoveAt(index);
                }

                if (mDicDynamicIconSprite.ContainsKey(iconFullName))
                {
                    foreach (var loadingSprite in mDicDynamicIconSprite[iconFullName])
                    {
                        // Queued sprites destroyed meanwhile compare equal to null under Unity's
                        // object rules and are skipped.
                        if (loadingSprite != null)
                        {
                            loadingSprite.atlas = atlas;
                            loadingSprite.spriteName = iconFullName.Split('+')[1];
                            loadingSprite.gameObject.SetActive(true);
                        }
                    }
                }

                // The queue entry goes away so a later request for the same icon starts a fresh
                // download.
                var ret = mDicDynamicIconSprite.Remove(iconFullName);
                GameBase.gGameMgr.EventCenter.Trigger<OnLoadedAtlas>();
            }, null, ResKit.ObjCache.CacheType.ECacheFile, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
        }

        /// <summary>
        /// Drops the registry entry without calling its disconnect callbacks, unlike
        /// UnloadAtlasByType, then releases unused assets.
        /// </summary>
        public void UnloadAtlasByName(string atlasName)
        {
            if (!mDicAtlas.ContainsKey(atlasName))
            {
                return;
            }

            var ret = mDicAtlas.Remove(atlasName);

            ResKit.ABContainer.NotifyUnload();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        #endregion
    }
}
