/*
 * Installs packaged resources into local storage in one download pass. Start resets the size
 * counters and buffers and queues the packaged stream-asset list as a copy request.
 * OnDownloadFinish then routes each completed item by type: hash files are buffered, list files
 * are diffed against the local copy to queue the differing assets and are then buffered, and asset
 * files are saved and counted toward progress. When the downloader reports every request finished,
 * the buffered config files are written, a hash check result and an installed flag go to
 * PlayerPrefs, and success is reported. A download error reports failure instead, and the callback
 * fires at most once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace GameUpdate
{
    /// <summary>
    /// Copies the package's asset list and the asset files it names into local storage (the list
    /// is kept as the local global list), reporting progress and a single success result.
    /// </summary>
    public class InstallLogic
    {
        public delegate void OnInstallLogicFinish(bool success);

        /// <summary>
        /// Nulled after its first call in CallbackFinish.
        /// </summary>
        private static OnInstallLogicFinish mCallback;

        /// <summary>
        /// Raw bytes of hash and list files, indexed by download type, held in memory until every
        /// download has finished and only then written to disk.
        /// </summary>
        private static byte[][] mConfBuffer = new byte[(int)EDownloadType.EMax][];

        //下载内容大小计算
        private static int mCurDownloadSize;
        /// <summary>
        /// Sum of the sizes returned by CalcDiffFileList for every processed list; this is the
        /// total passed to UpdateProgress.
        /// </summary>
        private static int mNeedDownloadSize;
        /// <summary>
        /// Lists requested but not yet processed; progress is reported only when this is zero, so
        /// the total size is final by then.
        /// </summary>
        private static int mListFileCount;

		public static void Start(OnInstallLogicFinish callback)
		{
			mCallback = callback;
			//下载之前初始化下载大小的统计变量
			mCurDownloadSize = 0;
			mNeedDownloadSize = 0;
			mListFileCount = 0;

			for (int i = 0; i < mConfBuffer.Length; ++i)
			{
				mConfBuffer[i] = null;
			}

			string strResourceUrl = UpdateFileUtil.CalcPackageAssetFileURL (UpdateConstant.StreamAssetHashFileName, EDownloadType.EStreamAssetHash);
			ProxyDownloader.AddDownloadRequest (strResourceUrl, UpdateConstant.StreamAssetHashFileName, EDownloadType.EStreamAssetHash, EProcessType.ECopy, OnDownloadFinish);
			//将下载数量的统计申请时也加进去
			++mListFileCount;
		}


        private static void CallbackFinish(bool success)
        {
            if (mCallback != null)
            {
                mCallback(success);
                mCallback = null;
            }
        }

        //资源管理器内部回调接口 业务层可以不管
        public static void OnDownloadFinish(DownloadItem param)
        {
            //如果下载发生错误
            if (ProxyDownloader.HandelDownError(param))
            {
                // A failure ends the install: the buffered config files are not written and the
                // installed flag is not set.
                CallbackFinish(false);
                return;
            }

            if (param.DownloadType == EDownloadType.EGlobalHash ||
                 param.DownloadType == EDownloadType.EVersionHash)
            {
                UpateLogic_ListHash(param);
            }
            else if (param.DownloadType == EDownloadType.EGlobalList ||
                param.DownloadType == EDownloadType.EVersionList || param.DownloadType == EDownloadType.EStreamAssetHash)
            {
                UpdateLogic_ListFile(param);
            }
            else if (param.DownloadType == EDownloadType.EStreamAsset)
            {
                UpdateLogic_File(param);
            }

            //正常释放下载器
            ProxyDownloader.ReleaseDownloadItem(param);

            //如果全部下载结束 开始解压以及检查
            if (ProxyDownloader.IsAllFinish())
            {
                // Order in which buffered config files are saved; types with no buffered bytes are
                // skipped.
                EDownloadType[] apDownloadType = { EDownloadType.EGlobalHash, EDownloadType.EGlobalList, EDownloadType.EVersionHash, EDownloadType.EVersionList, EDownloadType.EStreamAssetHash };

                foreach (EDownloadType type in apDownloadType)
                {
                    string strConfPath = UpdateFileUtil.CalcRelPathByDownloadType(type);
                    if (mConfBuffer[(int)type] != null)
                    {
                        UpdateFileUtil.SaveLocalConfigFile(mConfBuffer[(int)type], strConfPath);
                        if (type == EDownloadType.EVersionHash)
                        {
                            // Hashes the buffer in the enum slot right after EVersionHash and
                            // compares it with the version hash text; the 1 or 0 result is stored
                            // under the name of that next enum value.
                            string strNewHash = FenbeRio.FenbeRio.Instance.ComputeSHA1HashByBytes(mConfBuffer[(int)type + 1]);
                            if (strNewHash.CompareTo(Encoding.UTF8.GetString(mConfBuffer[(int)type])) != 0)
                            {
                                PlayerPrefs.SetInt((type + 1).ToString(), 0);
                            }
                            else
                            {
                                PlayerPrefs.SetInt((type + 1).ToString(), 1);
                            }
                        }
                        // Cleared after writing so the bytes are not kept once the install is
                        // done.
                        mConfBuffer[(int)type] = null;
                    }
                }

                //为了更新资源
                PlayerPrefs.SetString(UpdateConstant.InstalledFlagKey, UpdateConstant.InstalledFlagValue);

				// Reached only after the installed flag is set.
				CallbackFinish (true);
            }
        }

        //处理资源下载 配置文件的逻辑：存下配置文件内容
        private static void UpateLogic_ListHash(DownloadItem param)
        {
            mConfBuffer[(int)param.DownloadType] = new byte[param.WWW.bytes.Length];
            System.Array.Copy(param.WWW.bytes, mConfBuffer[(int)param.DownloadType], param.WWW.bytes.Length);
        }

        //处理资源下载 配置文件下载的更新逻辑 下载新的资源
        private static void UpdateLogic_ListFile(DownloadItem param)
        {
            string strConfPath = UpdateFileUtil.CalcRelPathByDownloadType(param.DownloadType);

            int nNeedSize;
            // CalcDiffFileList compares the new list bytes with the local list at the same
            // relative path, and returns the paths to copy plus their total size in nNeedSize.
            List<string> needCopyFileArray = UpdateUtil.CalcDiffFileList(param.WWW.bytes, UpdateFileUtil.LoadLocalConfigFile(strConfPath), out nNeedSize);
            mNeedDownloadSize += nNeedSize;

            foreach (string strURLPath in needCopyFileArray)
            {
                // Entries that are empty, rooted or contain a '..' segment are not requested.
                if (!IsRelativeAssetPath(strURLPath))
                {
                    continue;
                }
                string strResourceUrl = UpdateFileUtil.CalcPackageAssetFileURL(strURLPath, EDownloadType.EStreamAsset);
                // Assets are queued with the list's process type and come back through
                // OnDownloadFinish.
                ProxyDownloader.AddDownloadRequest(strResourceUrl, strURLPath, EDownloadType.EStreamAsset, param.ProcType, OnDownloadFinish);
            }

            //拷贝配置文件时 除了下载资源文件 还拷贝复制配置文件到沙盒
            //但是这个配置更新文件要缓存下来 因为下载资源文件的逻辑中可能发生异常 这个时候下次启动时
            //会导致资源文件和配置文件不匹配
            mConfBuffer[(int)param.DownloadType] = new byte[param.WWW.bytes.Length];
            System.Array.Copy(param.WWW.bytes, mConfBuffer[(int)param.DownloadType], param.WWW.bytes.Length);

            //下载资源文件链表的下载指令已经申请完毕 可以减一了
            --mListFileCount;
        }

        /// <summary>
        /// Accepts only non-empty, non-rooted paths with no '..' segment under either separator;
        /// for example "ui/icon.png" passes, while "ui/../x" and "/x" fail.
        /// </summary>
        private static bool IsRelativeAssetPath(string path)
        {
            if (string.IsNullOrEmpty(path) || System.IO.Path.IsPathRooted(path))
            {
                return false;
            }
            foreach (string part in path.Split('/', '\\'))
            {
                if (part == "..")
                {
                    return false;
                }
            }
            return true;
        }

        //处理资源下载 真正的文件更新逻辑
        private static void UpdateLogic_File(DownloadItem param)
        {
            if (ProxyDownloader.IsDownloadItemUseWWW(param))
            {
                // Progress counts the bytes actually received: the WWW body length here, or the
                // downloader's reported file size otherwise.
                mCurDownloadSize += param.WWW.bytes.Length;

                //为了提升效率 这块资源的保存 可以暂存下 后面统一保留下来 减少IO频率
                UpdateFileUtil.SaveLocalAssetFile(param.WWW.bytes, param.Key);       
            }
            else
            {
                // When the item did not use WWW the file is not saved here; only its size is
                // added.
                mCurDownloadSize += (int)param.downloader.FileSize;
            }

            //检查最后统计的下载数量是否已大于0
            if (mListFileCount == 0)
            {
                UpdateController.UpdateProgress(mCurDownloadSize , mNeedDownloadSize);
            }
        }
    }
}
