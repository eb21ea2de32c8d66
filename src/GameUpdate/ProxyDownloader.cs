using System;
using UnityEngine;
using MyDownloader.Core;
using MyDownloader.Unity;

namespace GameUpdate
{
	public class ProxyDownloader
	{
		public static bool myDownLoaderTurnOn = true;
		public static void AddDownloadRequest(string url,
											string key,
											EDownloadType downloadType,
											EProcessType procTye,
											Action<DownloadItem> callback)
		{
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
						param.WWW.assetBundle.Unload(false);
					}
					param.WWW.Dispose();
					param.WWW = null;
				}
			}
			else
			{
				param.downloader = null;
			}
		}
		public static bool IsAllFinish()
        {
            return UpdateHelper.IsAllFinish() && (MyDownLoadHelper.IsMyDownLoadAllFinish() || !myDownLoaderTurnOn);
        }
		public static void Tick()
		{
			UpdateHelper.Tick();
			MyDownLoadHelper.MyDownLoadTick();
		}
		//对于没有使用tick的downloader,再初始化完成前,可以使用该函数监测
		private static bool InnerHandleErrorMyDownloader(DownloadItem param)
		{
			if (param.downloader == null)
			{
				Debug.LogError("ProxyDownloader:HandelDownError:WWW is Null," + param.Key);
				return true;
			}

			if (param.downloader.State == eDownloadState.Error ||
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
