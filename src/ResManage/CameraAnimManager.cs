/*
 * Loads one AnimListObj per camera animation type from the bundles CameraAnimCsv lists and serves
 * them by type. The first LoadCameraAnimList call starts a single download of all bundle URLs.
 * Later calls join the pending callback while it runs and are answered at once after it finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using Table;

namespace ResManage
{
    public class CameraAnimManager : ObNPMemberBase
    {
        public delegate void DownloadCallback();

        private static CameraAnimManager instance;
        public static CameraAnimManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CameraAnimManager();
                    instance.Init();
                }

                return instance;
            }
        }

        /// <summary>
        /// Filled once for each AnimType from Zhuangshu up to but not including Invalid; a type
        /// whose bundle object is missing gets no entry.
        /// </summary>
        private Dictionary<CameraAnimCsv.AnimType, AnimListObj> mDic;
        private bool mLoadFlag;
        /// <summary>The callbacks of the calls made since the load started, till it is done.</summary>
        private DownloadCallback mLoadingCallback;
        private bool mLoaded;

        void Init()
        {
            mDic = new Dictionary<CameraAnimCsv.AnimType, AnimListObj>();
            mLoadFlag = false;
        }

        /// <summary>
        /// Returns null before any load has started and for types without an entry.
        /// </summary>
        public AnimListObj GetCameraAnimByType(CameraAnimCsv.AnimType animType)
        {
            if (!mLoadFlag)
            {
                return null;
            }

            if (!mDic.ContainsKey(animType))
            {
                return null;
            }

            return mDic[animType];
        }

        public void LoadCameraAnimList(DownloadCallback callback)
        {
            if (mLoadFlag)
            {
                // While the lists are still loading, the callback waits for them.
                if (!mLoaded)
                {
                    mLoadingCallback += callback;
                    return;
                }

                if (callback != null)
                {
                    callback();
                }

                return;
            }

            mLoadFlag = true;
            mLoadingCallback = callback;
            ResKit.ObjCache.StartDownload(CameraAnimCsv.Instance.GetBundleUrls(), () =>
            {
                for (CameraAnimCsv.AnimType i = CameraAnimCsv.AnimType.Zhuangshu; i < CameraAnimCsv.AnimType.Invalid; i++)
                {
                    AnimListObj container = ResKit.ObjCache.GetObj(CameraAnimCsv.Instance.GetBundleUrlByType(i)) as AnimListObj;
                    if (container == null)
                    {
                        Debug.LogError("resource not exist:" + i);
                        continue;
                    }

                    // The flag stays set after the first call, so this loop runs once and Add
                    // meets no type twice.
                    mDic.Add(i, container);
                }

                // Set even when some types were missing, so waiting callers are answered with
                // whatever entries loaded.
                mLoaded = true;
                if (mLoadingCallback != null)
                {
                    mLoadingCallback();
                }

             
            }, null, ResKit.ObjCache.CacheType.ECacheFile, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.GameUI));
        }
    }
}
