/*
 * Runs file downloads through the MyDownloader library with at most two active at once. Add either
 * starts a transfer straight into the local path for the item's type and key, or parks it in the
 * wait list, and it records one completion callback per URL. Tick must be called repeatedly: it
 * finishes ended items, retries failed ones and moves waiting items into free slots. Callbacks run
 * before the item's downloader reference is released.
 */
using System.Collections.Generic;
using UnityEngine;
using MyDownloader;
using MyDownloader.Core;
using MyDownloader.Unity;

namespace GameUpdate {
    public class MyDownloaderHelper {
        /// <summary>
        /// Items here have no transfer started yet; Tick starts them in first-in, first-out order.
        /// </summary>
        static List<DownloadItem> mWaitList = new List<DownloadItem>();
        static List<DownloadItem> mDownloadList = new List<DownloadItem>();
        /// <summary>
        /// Keyed by URL, so two items with the same URL share the first callback: whichever
        /// finishes first takes it and runs it, and the other gets none.
        /// </summary>
        static Dictionary<string, System.Action<DownloadItem>> mCallbackDic = new Dictionary<string, System.Action<DownloadItem>>();

        const int MaxWorkingCount = 2;

        public static void Add(DownloadItem item, System.Action<DownloadItem> callback) {
            // 当前下载数已经达到最大限制，加入等待队列
            if (mDownloadList.Count >= MaxWorkingCount) {
                mWaitList.Add(item);
            }
            else {
                // 加入下载队列
                string localPath = UpdateFileUtil.CalcLocalFileFullPath(item.DownloadType, item.Key);
                MyDownloaderComponent.Download(item.Url, localPath, item);
                mDownloadList.Add(item);
            }

            // 回调处理
            if (mCallbackDic.ContainsKey(item.Url)) {
                // A repeated URL keeps the first callback and logs the second instead of adding
                // it.
                Debug.LogError("MyDownloaderHelper Add Url Repeated " + item.Url);
            }
            else {
                mCallbackDic.Add(item.Url, callback);
            }
        }

        public static bool IsAllFinish() {
            return (mWaitList.Count == 0 && mDownloadList.Count == 0) ? true : false;
        }

        public static void Tick() {
            if (IsAllFinish()) {
                return;
            }

            // The index advances only when the current item stays in the list; after a removal i
            // stays put, because the next item slides into position i.
            for (int i = 0; i < mDownloadList.Count;) {
                DownloadItem item = mDownloadList[i];
                if (item == null) {
                    mDownloadList.RemoveAt(i);
                    continue;
                }

                // Items whose downloader is null are skipped on this pass.
                if (item.downloader == null) {
                    ++i;
                    continue;
                }

                if (item.downloader.State == DownloaderState.Ended) {
                    // 下载任务从队列中移除
                    System.Action<DownloadItem> callback = null;
                    if (mCallbackDic.ContainsKey(item.Url)) {
                        callback = mCallbackDic[item.Url];
                        mCallbackDic.Remove(item.Url);
                    }

                    // The callback runs after removal but before ReleaseItem, so it can still read
                    // item.downloader.
                    mDownloadList.RemoveAt(i);
                    if (callback != null) {
                        callback(item);
                    }
                    ReleaseItem(item);
                }
                else if (item.downloader.State == DownloaderState.EndedWithError) {
                    // A failed item is restarted while DownloadNum is below 2, and DownloadNum
                    // goes up by one each time. An item starting at 0 therefore gets two retries,
                    // three attempts in total, before its error is reported.
                    if (item.DownloadNum < 2) {
                        // 释放掉原来的任务
                        ReleaseItem(item);

                        // 再次重下
                        item.DownloadNum += 1;
                        string localPath = UpdateFileUtil.CalcLocalFileFullPath(item.DownloadType, item.Key);
                        MyDownloaderComponent.Download(item.Url, localPath, item);
                        ++i;
                    }
                    else {
                        // 记录错误
                        item.ErrorMsg = "WWW Get Error 1" + item.downloader.LastError;

                        // 下载任务从队列中移除
                        System.Action<DownloadItem> callback = null;
                        if (mCallbackDic.ContainsKey(item.Url)) {
                            callback = mCallbackDic[item.Url];
                            mCallbackDic.Remove(item.Url);
                        }

                        // After the final failure the callback still runs, with ErrorMsg set so
                        // callers can detect the error.
                        mDownloadList.RemoveAt(i);
                        if (callback != null) {
                            callback(item);
                        }
                        ReleaseItem(item);
                    }
                }
                else {
                    ++i;
                }
            }

            // 从等待队列中，添加到进行中进行
            while (mWaitList.Count > 0 && mDownloadList.Count < MaxWorkingCount) {
                // 加入下载队列
                DownloadItem item = mWaitList[0];
                if (item != null) {
                    string localPath = UpdateFileUtil.CalcLocalFileFullPath(item.DownloadType, item.Key);
                    MyDownloaderComponent.Download(item.Url, localPath, item);
                }
                // A null entry is still moved into the active list; the null check on the next
                // Tick drops it.
                mDownloadList.Add(item);
                mWaitList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Pending callbacks are discarded without being called, and the library's own download
        /// list is emptied too.
        /// </summary>
        public static void Clear() {
            mWaitList.Clear();

            foreach (DownloadItem item in mDownloadList) {
                ReleaseItem(item);
            }

            mDownloadList.Clear();
            mCallbackDic.Clear();
            DownloadManager.Instance.Downloads.Clear();
        }

        static void ReleaseItem(DownloadItem item) {
            if (item == null) {
                return;
            }
            item.downloader = null;
        }

        /// <summary>
        /// Sums transferred and total sizes over active items only, cast to int. Waiting items are
        /// not counted, so max grows as queued items start.
        /// </summary>
        public static void GetProgress(out int cur, out int max) {
            cur = 0;
            max = 0;
            foreach (DownloadItem item in mDownloadList) {
                if (item.downloader != null) {
                    cur += (int)item.downloader.Transfered;
                    max += (int)item.downloader.FileSize;
                }
            }
        }

    }
}
