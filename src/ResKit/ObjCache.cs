using System.Collections.Generic;
using UnityEngine;
using CSVData;

namespace ResKit
{
    /// <summary>
    /// 资源释放
    /// </summary>
    public class ObjCache
    {
        /// <summary>
        /// 缓存类型
        /// </summary>
        public enum CacheType
        {
            /// <summary>
            /// 不缓存
            /// </summary>
            NoCache,
            /// <summary>
            /// 永久缓存
            /// </summary>
            Forever,
            /// <summary>
            /// 可释放缓存 (游戏过程)
            /// </summary>
            GamePlay,
            /// <summary>
            /// 可释放缓存 (场景加载)
            /// </summary>
            LoadScene,
            /// <summary>
            /// Names other callers use: CacheFrame keeps an object only for the finish callback,
            /// ECacheFile keeps it for good, ASSET_BUNDLE until the next scene.
            /// </summary>
            CacheFrame = NoCache,
            ECacheFile = Forever,
            ASSET_BUNDLE = LoadScene,
            /// <summary>
            /// More names the loaders use: NoneCleanOut is never freed, WORLD_CACHE (the level's
            /// gameplay prefab, read back by GetObj) and the rest are freed with the game play.
            /// </summary>
            NoneCleanOut = Forever,
            WORLD_CACHE = GamePlay,
            ECT_On = GamePlay,
            Normal = GamePlay,
            Cache = GamePlay,
            PreCache = GamePlay,
            CT_Key = GamePlay,
            WEAPON = GamePlay,
            SELF_REF = GamePlay,
            UNSAFE_LOW = GamePlay,
            CACHE_BUNDLE = GamePlay
        }

        /// <summary>
        /// 释放缓存类型
        /// </summary>
        public enum FreeCacheType
        {
            /// <summary>
            /// 释放全部 
            /// </summary>
            All,
            /// <summary>
            /// 游戏玩法加载缓存
            /// </summary>
            GamePlay,
            /// <summary>
            /// 场景加载缓存
            /// </summary>
            LoadScene,
            /// <summary>
            /// The level loader's names: unused game-play objects, and the scene caches over the limit.
            /// </summary>
            RemoveUnUsed = GamePlay,
            RemoveOverLimit = LoadScene
        }

        /// <summary>
        /// 缓存项
        /// </summary>
        public class CacheItem
        {
            /// <summary>
            /// 缓存类型
            /// </summary>
            public CacheType Type;
            /// <summary>
            /// 对象
            /// </summary>
            public Object Obj;
        }

        //缓存字典列表
        static private Dictionary<string, CacheItem> mItemDic = new Dictionary<string, CacheItem>();
        //临时字典
        static private Dictionary<string, LoadItem> mTempCacheDic;
        /// <summary>
        /// Each dictionary stored with LoadScene stays here until FreeCache(LoadScene) frees its
        /// items.
        /// </summary>
        static private List<Dictionary<string, LoadItem>> mTempCacheDicList = new List<Dictionary<string, LoadItem>>();
        //判断是否存在
        static private bool Contains(string uri)
        {
            return mItemDic.ContainsKey(uri);
        }

        //获得对象
        static public Object GetObj(string uri)
        {
            if (uri == null) return null;

            CacheItem item = null;
            mItemDic.TryGetValue(uri, out item);
            // The permanent and game-play cache is searched first. The single NoCache dictionary,
            // which holds whatever was pushed most recently, and then the LoadScene dictionaries
            // are only fallbacks.
            if (item != null) return item.Obj;
            else
            {
                if (mTempCacheDic != null)
                {
                    if (mTempCacheDic.ContainsKey(uri))
                        return mTempCacheDic[uri].GetObject();
                }
                foreach (Dictionary<string, LoadItem> dic in mTempCacheDicList)
                {
                    if (dic.ContainsKey(uri))
                        return dic[uri].GetObject();
                }
            }
            return null;
        }

        /// <summary>
        /// 开始加载
        /// </summary>
        /// <param name="uriList">Url列表</param>
        /// <param name="allFinish">全部加载完成回调</param>
        /// <param name="progressNotify">进度加载回调</param>
        /// <param name="type">缓存类型</param>
        /// <param name="autoUnload">是否自动卸载</param>
        static public void StartDownload(string[] uriList, OnAllLoadFinish allFinish = null, OnLoadProgressChagne progressNotify = null, CacheType type = CacheType.Forever, ABPathType abPath = ABPathType.Local, bool autoUnload = true)
        {
            //去除已经缓存的Uri
            List<string> uriCacheList = new List<string>();
            foreach (string uri in uriList)
            {
                // Null, empty, and already-cached URIs are dropped. This makes repeated
                // StartDownload calls with overlapping lists cheap.
                if (uri != null && uri != string.Empty)
                {
                    if (Contains(uri) == false)
                    {
                        uriCacheList.Add(uri);
                    }
                }
            }

            
            // When nothing needs downloading, the progress callback gets 1 and the finish callback
            // runs at once, before this method returns. Callers must not assume the callback runs
            // later.
            if (uriCacheList.Count == 0)
            {
                if (progressNotify != null) progressNotify(1f);
                if (allFinish != null) allFinish();
            }
            else
            {
                ResDownLoadHelper helper = new ResDownLoadHelper();
                helper.SetABPathType(abPath);
                helper.SetAutoUnload(autoUnload);
                helper.StartDownloadCache(uriCacheList.ToArray(), allFinish, progressNotify, type);
            }
        }

        /// <summary>
        /// 添加对象缓存
        /// </summary>
        /// <param name="dic">资源字典</param>
        /// <param name="cacheType">缓存类型</param>
        static public bool PushCacheObj(Dictionary<string, LoadItem> dic, CacheType cacheType)
        {
            //使用临时的相当于只是做一个引用使用
            if (CacheType.NoCache == cacheType)
            {
                // Only a reference is kept, not a copy. A later NoCache push replaces it, and
                // PopCacheObj drops it.
                mTempCacheDic = dic;
                return true;
            }
            //使用临时保持的资源
            if (CacheType.LoadScene == cacheType)
            {
                mTempCacheDicList.Add(dic);
                return true;
            }

            foreach (KeyValuePair<string, LoadItem> item in dic)
            {
                if (!Contains(item.Key))
                {
                    CacheItem cache = new CacheItem();
                    cache.Obj = item.Value.GetObject();
                    cache.Type = cacheType;
                    mItemDic.Add(item.Key, cache);
                }
                else
                {
                    // If a URI is already cached, a Forever push upgrades it so
                    // FreeCache(GamePlay) can no longer remove it. A GamePlay push never
                    // downgrades a Forever entry.
                    if (cacheType == CacheType.Forever)
                    {
                        mItemDic[item.Key].Type = cacheType;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 弹出对象缓存
        /// </summary>
        static public void PopCacheObj()
        {
            mTempCacheDic = null;
        }

        /// <summary>
        /// 释放缓存
        /// </summary>
        /// <param name="type">释放缓存类型</param>
        static public void FreeCache(FreeCacheType type)
        {
            if (FreeCacheType.GamePlay == type)
            {
                // Keys are gathered first and removed afterwards, because a Dictionary cannot be
                // changed while it is being enumerated.
                List<string> removeList = new List<string>();
                foreach (KeyValuePair<string, CacheItem> item in mItemDic)
                {
                    if (item.Value.Type == CacheType.GamePlay)
                    {
                        removeList.Add(item.Key);
                    }
                }
                foreach (string s in removeList)
                {
                    // Removing an entry only drops the reference held in the dictionary. Free is
                    // not called on the object here.
                    mItemDic.Remove(s);
                }
            }
            else if (FreeCacheType.LoadScene == type)
            {
                foreach (Dictionary<string, LoadItem> dic in mTempCacheDicList)
                {
                    foreach (LoadItem item in dic.Values)
                    {
                        item.Free();
                    }
                    dic.Clear();
                }
                mTempCacheDicList.Clear();
            }
            else if (FreeCacheType.All == type)
            {
                // This clears only the main dictionary. LoadScene dictionaries and the temporary
                // NoCache reference are kept.
                mItemDic.Clear();
            }
        }
    }
}
