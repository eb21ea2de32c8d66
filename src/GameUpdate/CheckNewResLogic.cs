/*
 * Checks whether newer resources have been published by fetching the remote global hash, version
 * hash and version directory name in parallel and comparing each with a local value. Start stores
 * the callback, clears the per-type flags and queues the three requests. Each completion marks its
 * flag. The first error or mismatch reports true at once, while matching results report false only
 * after all three flags are set. The callback is cleared after its first call, so later
 * completions cannot report again.
 */
namespace GameUpdate
{
    public class CheckNewResLogic
    {
        /// <summary>
        /// Held until the first report; CheckFinish nulls it so the result is delivered at most
        /// once per Start.
        /// </summary>
        private static System.Action<bool> mCheckNewResCallback;
        /// <summary>
        /// One flag per download type, indexed by the enum value; IsAllChecked reads only the three
        /// checked types.
        /// </summary>
        private static bool[] mCheckFlag = new bool[(int)EDownloadType.EMax];

		public static void Start(System.Action<bool> checkCallBack)
		{
			mCheckNewResCallback = checkCallBack;
			// Reset before queuing so flags left over from a previous run cannot make IsAllChecked
			// pass early.
			InitCheckFlag ();
			ProxyDownloader.AddDownloadRequest (UpdateConstant.GlobalHashURL, UpdateConstant.GlobalHashFileName, EDownloadType.EGlobalHash, EProcessType.ECheck, OnCheckResDownFinish);
			ProxyDownloader.AddDownloadRequest (UpdateConstant.VersionHashURL, UpdateConstant.VersionHashFileName, EDownloadType.EVersionHash, EProcessType.ECheck, OnCheckResDownFinish);
			ProxyDownloader.AddDownloadRequest (UpdateFileUtil.CalcRemoteUrl (UpdateConstant.VersionDirFileName, EDownloadType.EVersionDir), UpdateConstant.VersionDirFileName, EDownloadType.EVersionDir, EProcessType.ECheck, OnCheckResDownFinish);
		}

        private static void CheckFinish(bool shouldQuit)
        {
            if (mCheckNewResCallback != null)
            {
                mCheckNewResCallback(shouldQuit);
                mCheckNewResCallback = null;
            }
        }

        public static void OnCheckResDownFinish(DownloadItem item)
        {
            bool shouldQuit = false;
            // Marked before the error check, so a failed download also counts as checked.
            mCheckFlag[(int)item.DownloadType] = true;

            if (ProxyDownloader.HandelDownError(item))
            {
                shouldQuit = true;
            }
            else
            {
                switch (item.DownloadType)
                {
                    case EDownloadType.EGlobalHash:
                        string globalHash = UpdateUtil.GetLocalGlobalHashValue();
                        if (globalHash.CompareTo(item.WWW.text) != 0)
                        {
                            shouldQuit = true;
                        }
                        break;
                    case EDownloadType.EVersionHash:
                        string versionHash = UpdateUtil.GetLocalVersionHashValue();
                        if (versionHash.CompareTo(item.WWW.text) != 0)
                        {
                            shouldQuit = true;
                        }
                        break;
                    case EDownloadType.EVersionDir:
                        // Compared with the directory name held by UpdateController rather than
                        // with a locally stored hash.
                        if (UpdateController.UpdateVerDirName != item.WWW.text)
                        {
                            shouldQuit = true;
                        }
                        break;
                }
            }

            //如果检测到最新资源已经有更新了，则不用在继续检测了，提示退出游戏重新进入游戏
            if (shouldQuit || IsAllChecked())
            {
                CheckFinish(shouldQuit);
            }
        }

        private static void InitCheckFlag()
        {
            for (int i = 0; i < (int)EDownloadType.EMax; ++i)
            {
                mCheckFlag[i] = false;
            }
        }

        /// <summary>
        /// True only when the global hash, version hash and version directory downloads have all
        /// completed, whether or not they succeeded.
        /// </summary>
        private static bool IsAllChecked()
        {
            if (mCheckFlag[(int)EDownloadType.EGlobalHash])
            {
                if (mCheckFlag[(int)EDownloadType.EVersionHash] && mCheckFlag[(int)EDownloadType.EVersionDir])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
