/*
 * Queues downloads that run through the MyDownloader component, keeping a few active and the rest
 * waiting. AddToMyDownloadLst starts or parks an item and records its callback by URL.
 * MyDownLoadTick runs each frame: it completes ended transfers, restarts stalled ones, gives up
 * after repeated stalls and then promotes waiting items. All state is held in static lists and a
 * dictionary that every caller shares, and MyDownloadClear empties them.
 */
using System;
using System.Collections.Generic;
using MyDownloader.Core;
using MyDownloader.Unity;
using UnityEngine;
namespace GameUpdate
{
	public class MyDownLoadHelper
	{

        public static List<DownloadItem> my_WaitLst = new List<DownloadItem>();
        public static List<DownloadItem> my_DownloadLst = new List<DownloadItem>();
        /// <summary>
        /// Holds one callback per URL. The entry is removed when the first item with that URL
        /// completes, so a second item with the same URL gets no callback.
        /// </summary>
        public static Dictionary<string, Action<DownloadItem>> my_callbackDic = new Dictionary<string, Action<DownloadItem>>();
        /// <summary>
        /// AddToMyDownloadLst starts an item while the active count is at most this value, so six
        /// can run. MyDownLoadTick refills only while fewer than five are active.
        /// </summary>
        public static int MaxMyDownloadCnt = 5;

        public static void AddToMyDownloadLst(DownloadItem item, Action<DownloadItem> callback)
        {
            if (my_DownloadLst.Count > MaxMyDownloadCnt)
                my_WaitLst.Add(item);
            else
            {
                string fullPath = string.Empty;
                // Image types are saved at the path from CalcLocalAdvFullPath, and its directory
                // is created first. All other types go to the asset folder.
                if (item.DownloadType == EDownloadType.EDownloadType_Img ||
                    item.DownloadType == EDownloadType.EDownloadType_OSSImg ||
                    item.DownloadType == EDownloadType.EDownloadType_ImgUrl ||
                    item.DownloadType == EDownloadType.EDownloadType_OSSImgUrl)
                {
                    fullPath = UpdateFileUtil.CalcLocalAdvFullPath(item.Key);
                    string dirName = fullPath.Substring(0, fullPath.LastIndexOf('/'));
                    if (!System.IO.Directory.Exists(dirName))
                    {
                        System.IO.Directory.CreateDirectory(dirName);
                    }
                }
                else
                {
                    fullPath = UpdateFileUtil.CalcLocalAssetFileFullPath(item.Key);
                }

                MyDownloaderComponent.Download(item.Url, fullPath, item);
                item.StartTime = DateTime.Now;
                my_DownloadLst.Add(item);
            }

            // A duplicate URL logs an error and keeps the first callback, but the item itself is
            // still queued.
            if (my_callbackDic.ContainsKey(item.Url))
            {
                Debug.LogError("my_callbackDic add redundant:" + item.Url);
            }
            else
            {
                my_callbackDic.Add(item.Url, callback);
            }
        }

        public static bool IsMyDownLoadAllFinish()
        {
            // With the switch off this reports finished, whatever items are queued.
            if (!ProxyDownloader.myDownLoaderTurnOn)
                return true;
            else
                return (my_WaitLst.Count == 0 && my_DownloadLst.Count == 0);

        }

        public static void MyDownLoadTick()
        {
            if (!ProxyDownloader.myDownLoaderTurnOn)
                return;
            if (IsMyDownLoadAllFinish())
                return;

            // The index advances only when an item stays in the list, because RemoveAt shifts the
            // next item into slot i.
            for (int i = 0; i < my_DownloadLst.Count; )
            {
                // Only these types finish by downloader state; any other type leaves the list only
                // through the stall timeout below. Both Ended and EndedWithError complete the
                // item, so the callback has to check for errors itself.
                if (my_DownloadLst[i] != null && (my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_Img ||
                    my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_Res ||
                     my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_InfantRes ||
                    my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_ImgUrl ||
                    my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_OSSImg ||
                    my_DownloadLst[i].DownloadType == EDownloadType.EDownloadType_OSSImgUrl) &&
                    (my_DownloadLst[i].downloader.State == DownloaderState.Ended ||
                     my_DownloadLst[i].downloader.State == DownloaderState.EndedWithError))
                {
                    DownloadItem param = my_DownloadLst[i];
                    Action<DownloadItem> callback = null;

                    if (my_callbackDic.ContainsKey(param.Url))
                    {
                        callback = my_callbackDic[param.Url];
                        my_callbackDic.Remove(param.Url);
                    }
                    // The item leaves the list before its callback runs.
                    my_DownloadLst.RemoveAt(i);


                    if (callback != null)
                        callback(param);
                }
                else
                {
                    // The stall timer restarts whenever the downloader's FileSize grows past the
                    // last recorded value.
                    if ((int)my_DownloadLst[i].downloader.FileSize > my_DownloadLst[i].DownloadedSize)
                    {
                        my_DownloadLst[i].StartTime = DateTime.Now;
                    }
                    my_DownloadLst[i].DownloadedSize = (int)(my_DownloadLst[i].downloader.FileSize);

                    // After 30 seconds with no growth the item is restarted up to three times,
                    // four attempts in all, and then fails with ErrorMsg set.
                    if ((DateTime.Now - my_DownloadLst[i].StartTime).TotalSeconds > 30)
                    {
                        if (my_DownloadLst[i].DownloadNum < 3)  //重连3次
                        {
                            my_DownloadLst[i].DownloadNum += 1;
                            my_DownloadLst[i].DownloadedSize = 0;
                            string fullPath = CalcItemFullPath(my_DownloadLst[i]);
                            MyDownloaderComponent.Download(my_DownloadLst[i].Url, fullPath, my_DownloadLst[i]);
                            // i is not advanced, so the restarted item is checked again at once.
                            // Because StartTime was just reset, that check reaches i++.
                            my_DownloadLst[i].StartTime = DateTime.Now;
                        }
                        else
                        {
                            my_DownloadLst[i].ErrorMsg = "Time Out, please click Repair";

                            DownloadItem param = my_DownloadLst[i];
                            Action<DownloadItem> callback = null;

                            if (my_callbackDic.ContainsKey(param.Url))
                            {
                                callback = my_callbackDic[param.Url];
                                my_callbackDic.Remove(param.Url);
                            }
                            my_DownloadLst.RemoveAt(i);


                            if (callback != null)
                                callback(param);
                        }
                    }
                    else
                        i++;
                }

            }

            // Waiting items start in queue order until the active count reaches MaxMyDownloadCnt.
            for (int i = 0; i < my_WaitLst.Count; )
            {
                if (my_DownloadLst.Count < MaxMyDownloadCnt)
                {
                    string fullPath = CalcItemFullPath(my_WaitLst[i]);
                    MyDownloaderComponent.Download(my_WaitLst[i].Url, fullPath, my_WaitLst[i]);
                    my_WaitLst[i].StartTime = DateTime.Now;
                    my_DownloadLst.Add(my_WaitLst[i]);
                    my_WaitLst.RemoveAt(i);
                }
                else
                    i++;
            }
        }
        /// <summary>
        /// Uses the same path mapping as AddToMyDownloadLst, including creating the image
        /// directory.
        /// </summary>
        private static string CalcItemFullPath(DownloadItem item)
        {
            if (item.DownloadType == EDownloadType.EDownloadType_Img ||
                item.DownloadType == EDownloadType.EDownloadType_OSSImg ||
                item.DownloadType == EDownloadType.EDownloadType_ImgUrl ||
                item.DownloadType == EDownloadType.EDownloadType_OSSImgUrl)
            {
                string fullPath = UpdateFileUtil.CalcLocalAdvFullPath(item.Key);
                string dirName = fullPath.Substring(0, fullPath.LastIndexOf('/'));
                if (!System.IO.Directory.Exists(dirName))
                {
                    System.IO.Directory.CreateDirectory(dirName);
                }
                return fullPath;
            }
            return UpdateFileUtil.CalcLocalAssetFileFullPath(item.Key);
        }

        /// <summary>
        /// Drops every item and pending callback, so none of them is reported, and also empties the
        /// DownloadManager list.
        /// </summary>
        public static void MyDownloadClear()
        {
            my_DownloadLst.Clear();
            my_WaitLst.Clear();
            my_callbackDic.Clear();
            DownloadManager.Instance.Downloads.Clear();

        }
    }
}
