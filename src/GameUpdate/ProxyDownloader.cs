/*
 * Routes download requests to one of two queue helpers: UpdateHelper, built on WWW, or
 * MyDownLoadHelper, built on the MyDownloader component. IsDownloadItemUseWWW makes the choice.
 * Each method that takes an item makes that choice again for it, so error handling, release and
 * clearing reach the helper that queued it. Tick drives both helpers each frame and then reports
 * byte progress through eventProgressNotify.
 */
using System;
using UnityEngine;
using MyDownloader.Core;
using MyDownloader.Unity;

namespace GameUpdate
{
	public class ProxyDownloader
	{
		/// <summary>
		/// Turning this off sends every request through WWW, and MyDownLoadHelper then reports
		/// finished and skips its tick. Routing is worked out again on every call, so changing the
		/// switch while items are queued sends later calls for those items to the other helper.
		/// </summary>
		public static bool myDownLoaderTurnOn = true;
		public static void AddDownloadRequest(string url,
											string key,
											EDownloadType downloadType,
											EProcessType procTye,
											Action<DownloadItem> callback)
		{
			// When CoroutineUtil is not valid, the request is dropped and its callback never runs.
			if (!CoroutineUtil.IsValid())
			{
				Debug.LogError("ProxyDownloader:AddDownloadRequest:valid!");
				return;
			}

			DownloadItem downloadItem;
			if (procTye == EProcessType.EProcessType_Immediately)
			{
				downloadItem = new DownloadItem()   //马上发
				{
					Key = key,
					WWW = null,
					DownloadType = downloadType,
                    ProcType = procTye,
					Url = url
				};
			}
			else
			{
				// Requests that are not immediate get a random seed appended to their URL. This
				// changed URL is also the key that the helper stores the callback under.
				downloadItem = new DownloadItem()
				{
					Key = key,
					WWW = null,
					DownloadType = downloadType,
                    ProcType = procTye,
					Url = url + UpdateUtil.GetRandomSeed()
				};
			}

			if (IsDownloadItemUseWWW(downloadItem))
				UpdateHelper.AddToDownloadLst(downloadItem, callback);
			else
				MyDownLoadHelper.AddToMyDownloadLst(downloadItem, callback);
		}

        /// <summary>
		/// trun:出错了
		/// </summary>
		/// <param name="param"></param>
		/// <returns></returns>
		public static bool HandelDownError(DownloadItem param)
        {
            // On error this also clears that helper's whole queue, dropping every other pending
            // request and callback.
            if (IsDownloadItemUseWWW(param))
            {
                if (InnerHandleErrorWWW(param))
                {
                    UpdateHelper.Clear();
                    return true;
                }
            }
            else
            {
                if (InnerHandleErrorMyDownloader(param))
                {
                    MyDownLoadHelper.MyDownloadClear();
                    return true;
                }
            }

			return false;
        }
		public static void ClearDownload(DownloadItem param)
		{
            if (IsDownloadItemUseWWW(param))
                UpdateHelper.Clear();
            else
                MyDownLoadHelper.MyDownloadClear();
		}
		public static void ReleaseDownloadItem(DownloadItem param)
		{
			if (IsDownloadItemUseWWW(param))
			{
				if (param.WWW != null)
				{
					if (param.WWW.assetBundle != null)
					{
						// Unload(false) releases the bundle but keeps any assets already loaded
						// from it.
						param.WWW.assetBundle.Unload(false);
					}
					param.WWW.Dispose();
					param.WWW = null;
				}
			}
			else
			{
				// For MyDownloader items only the reference is dropped.
				param.downloader = null;
			}
		}
		/// <summary>
		/// Reports the bytes received so far and the bytes wanted while queued downloads run.
		/// </summary>
		public static event Action<int, int> eventProgressNotify;

		/// <summary>
		/// Whether the request failed; unlike HandelDownError it clears nothing.
		/// </summary>
		public static bool IsError(DownloadItem param)
		{
			if (IsDownloadItemUseWWW(param))
				return param.WWW == null || !string.IsNullOrEmpty(param.WWW.error) || !string.IsNullOrEmpty(param.ErrorMsg);
			return param.downloader == null || param.downloader.State == DownloaderState.EndedWithError || !string.IsNullOrEmpty(param.ErrorMsg);
		}

		/// <summary>
		/// Drops every queued and running download of both downloaders.
		/// </summary>
		public static void Clear()
		{
			UpdateHelper.Clear();
			MyDownLoadHelper.MyDownloadClear();
		}

		public static bool IsAllFinish()
        {
            return UpdateHelper.IsAllFinish() && (MyDownLoadHelper.IsMyDownLoadAllFinish() || !myDownLoaderTurnOn);
        }
		public static void Tick()
		{
			UpdateHelper.Tick();
			MyDownLoadHelper.MyDownLoadTick();
			if (eventProgressNotify != null)
			{
				// Sums only the active MyDownloader items: waiting items and WWW downloads add
				// nothing, and the long sizes are cast to int.
				int cur = 0, max = 0;
				foreach (DownloadItem item in MyDownLoadHelper.my_DownloadLst)
				{
					if (item.downloader == null) continue;
					cur += (int)item.downloader.Transfered;
					max += (int)item.downloader.FileSize;
				}
				eventProgressNotify(cur, max);
			}
		}
		//对于没有使用tick的downloader,再初始化完成前,可以使用该函数监测
		private static bool InnerHandleErrorMyDownloader(DownloadItem param)
		{
			// A missing downloader counts as an error.
			if (param.downloader == null)
			{
				Debug.LogError("ProxyDownloader:HandelDownError:WWW is Null," + param.Key);
				return true;
			}

			// An ErrorMsg set by the stall timeout counts as an error even when the downloader
			// state is not EndedWithError.
			if (param.downloader.State == DownloaderState.EndedWithError ||
				!string.IsNullOrEmpty(param.ErrorMsg))
			{

				string err = string.Format("error:{0}!url:{1}", param.downloader.LastError, param.downloader.ResourceLocation.URL);
				Debug.LogError("MyProxy:Update:WWWError:+中断" + err + " -- " + param.ErrorMsg);
				param.downloader = null;
				return true;
			}
			return false;
		}

		private static bool InnerHandleErrorWWW(DownloadItem param)
		{
			if (param.WWW == null)
			{
				Debug.LogError("ProxyDownloader:HandelDownError:WWW is Null," + param.Key);
				return true;
			}

			if (!string.IsNullOrEmpty(param.WWW.error) ||
				!string.IsNullOrEmpty(param.ErrorMsg))
			{

				string err = string.Format("error:{0}!url:{1}", param.WWW.error, param.WWW.url);
				Debug.LogError("MyProxy:Update:WWWError:+中断" + err + " -- " + param.ErrorMsg);
				// The WWW is disposed here, so a later ReleaseDownloadItem finds nothing to
				// release.
				param.WWW.Dispose();
				param.WWW = null;
				return true;
			}
			return false;
		}
        public static bool IsDownloadItemUseWWW(DownloadItem param)
        {
            return !myDownLoaderTurnOn || param.ProcType != EProcessType.EProcessType_Immediately ||
                (param.DownloadType == EDownloadType.EDownloadType_OSSJson ||
                 param.DownloadType == EDownloadType.EDownloadType_OSSText ||
                 param.DownloadType == EDownloadType.EDownloadType_OSSImg ||
                 param.DownloadType == EDownloadType.EDownloadType_OSSImgUrl ||
                 param.DownloadType == EDownloadType.EDownloadType_OSSRes);
        }
	}
}
