/*
 * Runs downloads through Unity's WWW class with at most two active at once. Add starts a request
 * or queues it, and records one completion callback per URL. Tick is called repeatedly: it
 * completes finished requests, retries ones that failed or stalled, and fills free slots from the
 * wait list. A request counts as stalled when its downloaded byte count has not grown for more
 * than 20 seconds. Callbacks run while item.WWW is still alive, and ReleaseItem disposes it
 * afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameUpdate {
    public class WWWHelper {
        static List<DownloadItem> mWaitList = new List<DownloadItem>();
        static List<DownloadItem> mDownloadList = new List<DownloadItem>();
        /// <summary>
        /// Keyed by URL: a second item with the same URL gets no callback of its own, and whichever
        /// of the two finishes first consumes the stored one.
        /// </summary>
        static Dictionary<string, Action<DownloadItem>> mCallbackDic = new Dictionary<string, Action<DownloadItem>>();

        /// <summary>
        /// Cap on concurrent requests, checked by both Add and Tick.
        /// </summary>
        static int MaxWorkingCount = 2;

        public static void Add(DownloadItem item, Action<DownloadItem> callback) {
            // 当前下载数已经达到最大限制，加入等待队列
            if (mDownloadList.Count >= MaxWorkingCount) { 
                mWaitList.Add(item);
            }
            else {
                // 加入下载队列
                item.WWW = new WWW(item.Url);
                // DownloadedSize and StartTime start the stall timer for this request.
                item.DownloadedSize = 0;
                item.StartTime = DateTime.Now;
                mDownloadList.Add(item);
            }

            // 回调处理
            if (mCallbackDic.ContainsKey(item.Url)) {
                Debug.LogError("WWWHelper Add Url Repeated " + item.Url);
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

            // i advances only when the item stays in the list; after RemoveAt the next item
            // occupies position i.
            for (int i = 0; i < mDownloadList.Count; ) {
                DownloadItem item = mDownloadList[i];
                if (item == null) {
                    mDownloadList.RemoveAt(i);
                    continue;
                }

                if (item.WWW == null) {
                    ++i;
                    continue;
                }

                // A finished request with an empty error string counts as a success.
                if (mDownloadList[i].WWW.isDone) {
                    // 完成
                    if (string.IsNullOrEmpty(mDownloadList[i].WWW.error)) {
                        // 下载任务从队列中移除
                        Action<DownloadItem> callback = null;
                        if (mCallbackDic.ContainsKey(item.Url)) {
                            callback = mCallbackDic[item.Url];
                            mCallbackDic.Remove(item.Url);
                        }
                        // Removed before the callback runs and released after it, so the callback
                        // can read item.WWW but must copy anything it keeps, because ReleaseItem
                        // then disposes the request.
                        mDownloadList.RemoveAt(i);
                        if (callback != null) {
                            callback(item);
                        }
                        ReleaseItem(item);
                    }
                    // 请求有错误
                    else {
                        // While DownloadNum is below 2, the request is disposed and recreated and
                        // DownloadNum goes up by one. An item starting at 0 is therefore tried
                        // three times before the error is reported through ErrorMsg and the
                        // callback.
                        if (item.DownloadNum < 2) {
                            // 释放掉原来的任务
                            ReleaseItem(item);

                            // 再次重下
                            item.DownloadNum += 1;
                            item.WWW = new WWW(item.Url);
                            item.DownloadedSize = 0;
                            item.StartTime = DateTime.Now;
                            ++i;
                        }
                        else {
                            // 记录错误
                            item.ErrorMsg = "WWW Get Error 1" + item.WWW.error;

                            // 下载任务从队列中移除
                            Action<DownloadItem> callback = null;
                            if (mCallbackDic.ContainsKey(item.Url)) {
                                callback = mCallbackDic[item.Url];
                                mCallbackDic.Remove(item.Url);
                            }

                            mDownloadList.RemoveAt(i);
                            if (callback != null) {
                                callback(item);
                            }
                            ReleaseItem(item);
                        }
                    }
                }
                else {
                    // 进度有变化了
                    if (item.WWW.bytesDownloaded > item.DownloadedSize) {
                        item.StartTime = DateTime.Now;
                    }
                    item.DownloadedSize = item.WWW.bytesDownloaded;

                    // 超时了
                    if((DateTime.Now-item.StartTime).TotalSeconds > 20) {
                        // 请求有错误
                        if (item.DownloadNum < 2) {
                            // 释放掉原来的任务
                            ReleaseItem(item);

                            // 再次重下
                            item.DownloadNum += 1;
                            item.WWW = new WWW(mDownloadList[i].Url);
                            item.DownloadedSize = 0;
                            item.StartTime = DateTime.Now;
                            ++i;
                        }
                        else {
                            // 记录错误
                            item.ErrorMsg = "TimeOut";

                            // 下载任务从队列中移除
                            Action<DownloadItem> callback = null;
                            if (mCallbackDic.ContainsKey(item.Url)) {
                                callback = mCallbackDic[item.Url];
                                mCallbackDic.Remove(item.Url);
                            }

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
            }

            // 从等待队列中，添加到进行中进行
            while (mWaitList.Count > 0 && mDownloadList.Count < MaxWorkingCount) {
                // 加入下载队列
                DownloadItem item = mWaitList[0];
                if (item != null) {
                    item.WWW = new WWW(item.Url);
                    item.DownloadedSize = 0;
                    item.StartTime = DateTime.Now;
                } 
                // Null entries are moved over too, and the null check on the next Tick drops them.
                mDownloadList.Add(item);
                mWaitList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Active requests are disposed, and pending callbacks are dropped without being called.
        /// </summary>
        public static void Clear() {
            mWaitList.Clear();

            foreach (DownloadItem item in mDownloadList) {
                ReleaseItem(item);
            }

            mDownloadList.Clear();
            mCallbackDic.Clear();
        }

        // 关闭一个连接
        static void ReleaseItem(DownloadItem item) {
            if (item == null) {
                return;
            }
            if (item.WWW != null) {
                // Unload(true) also destroys objects already loaded from the bundle, so nothing
                // taken from it in the callback stays usable afterwards.
                if (item.WWW.assetBundle != null) {
                    item.WWW.assetBundle.Unload(true);
                }
                item.WWW.Dispose();
                item.WWW = null;
            }
        }

        // 获取当前下载的进度
        public static void GetProgress(out int cur, out int max) {
            cur = 0;
            max = 0;
            // bytesDownloaded and size are summed over active requests only. Queued items add
            // nothing, so max rises as they start.
            foreach (DownloadItem item in mDownloadList) {
                if (item.WWW != null) {
                    cur += item.WWW.bytesDownloaded;
                    max += item.WWW.size;
                }
            }
        }
    }
}
