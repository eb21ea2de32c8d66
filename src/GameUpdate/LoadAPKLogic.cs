/*
 * Downloads the installer package through ProxyDownloader and reports the outcome once. Start
 * stores the caller's callback, hooks download progress into UpdateController and queues the
 * request. OnDownloadFinish then calls CallbackFinish, which passes the local file path on success
 * or null on failure, clears the callback and unhooks the progress handler.
 */
using UnityEngine;
using System;

namespace GameUpdate {
    public class LoadAPKLogic {
        /// <summary>
        /// Only one pending callback is kept; a later Start replaces it.
        /// </summary>
        static Action<bool, string> mCallback;

        // 外部接口，更新安装包
        public static void Start(Action<bool, string> callback, string url) {
            mCallback = callback;
            // 关联进度条
            ProxyDownloader.eventProgressNotify += OnWorkingSizeNotify;

            ProxyDownloader.AddDownloadRequest(url, GameResConst.APKName, EDownloadType.E_DownloadType_APK, EProcessType.E_ProcessType_Async, OnDownloadFinish);
        }

        static void OnWorkingSizeNotify(int cur, int max) {
            UpdateController.UpdateProgress(cur, max);
        }

        static void CallbackFinish(bool success) {
            if (mCallback != null) {
                if(success) {
                    string fullPath = UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_APK, GameResConst.APKName);
                    mCallback(success, fullPath);
                }
                else {
                    mCallback(success, null);
                }
                // Cleared so the callback fires at most once per Start.
                mCallback = null;
            }
            ProxyDownloader.eventProgressNotify -= OnWorkingSizeNotify;
        }

        static void OnDownloadFinish(DownloadItem param) {
            if (ProxyDownloader.IsError(param)) {
                // On failure every queued ProxyDownloader request is dropped, not only this one.
                ProxyDownloader.Clear();
                CallbackFinish(false);
                return;
            }

            CallbackFinish(true);
        }
    }
}
