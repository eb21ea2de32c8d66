/*
 * Brings the global and version configuration up to date through a chain of downloads that share
 * one completion handler. Start requests the global hash, and its result decides whether the
 * global list must be fetched. The global config is then loaded and the version hash requested,
 * which in turn decides whether the version list is fetched before the version config is loaded
 * and success is reported. PlayerPrefs entries keyed by the hash file names record whether the
 * saved list file's hash matched the stored hash, which lets a later run skip a list download. Any
 * download error reports failure, and the callback fires at most once.
 */
namespace GameUpdate
{
    using UnityEngine;

    public class LoadGlobalAndVersionLogic
    {
        public delegate void OnLoadGlobalAndVersionFinish(bool success);

        /// <summary>
        /// Cleared after its first call.
        /// </summary>
        private static OnLoadGlobalAndVersionFinish mCallback;

		public static void Start(OnLoadGlobalAndVersionFinish callback)
		{
			mCallback = callback;
			ProxyDownloader.AddDownloadRequest (UpdateConstant.GlobalHashURL, UpdateConstant.GlobalHashFileName, EDownloadType.EGlobalHash, EProcessType.EDownload, OnDownloadFinish);
		}

        private static void CallbackFinish(bool success)
        {
            if (mCallback != null)
            {
                mCallback(success);
                mCallback = null;
            }
        }

        private static void OnDownloadFinish(DownloadItem param)
        {
            //如果下载发生错误
            if (ProxyDownloader.HandelDownError(param))
            {
				CallbackFinish (false);
                return;
            }

            if (param.DownloadType == EDownloadType.EGlobalHash)
            {
                UpdateLogic_GlobalHash(param);
            }
            else if (param.DownloadType == EDownloadType.EGlobalList)
            {
                UpdateLogic_GlobalConfig(param);
            }
            else if (param.DownloadType == EDownloadType.EVersionHash)
            {
                UpdateLogic_VersionHash(param);
            }
            else if (param.DownloadType == EDownloadType.EVersionList)
            {
                UpdateLogic_VersionConfig(param);
            }

            //正常释放下载器
            ProxyDownloader.ReleaseDownloadItem(param);
        }

        //处理全局更新 文件更新的逻辑
        private static void UpdateLogic_GlobalHash(DownloadItem param)
        {
            switch (param.ProcType)
            {
                case EProcessType.ECopy:
			{
				// In copy mode the hash is saved and the global list is always requested, without
				// comparing against the local hash.
				UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.GlobalHashFileName);
				ProxyDownloader.AddDownloadRequest (UpdateConstant.GlobalConfigURL, UpdateConstant.GlobalHashChecksumFileName, EDownloadType.EGlobalList, param.ProcType, OnDownloadFinish);
				break;
			}
                case EProcessType.EDownload:
                case EProcessType.ECheck:
			{
				//这里是先更新关键资源 判断 是 复制文件 还是 下载更新文件
				string strHash = UpdateUtil.GetLocalGlobalHashValue ();
				// An empty local hash counts as changed, so a first run always saves the new hash
				// and fetches the list.
				if (!string.IsNullOrEmpty (strHash) && strHash.CompareTo (param.WWW.text) == 0) 
				{
					//如果读取出来的哈希 == Temp上下载的哈希
					if (UpdateUtil.IsLocalGlobalConfigFileExist () && PlayerPrefs.GetInt (UpdateConstant.GlobalHashFileName, 0) != 0) 
					{
						UpdateLogic_LoadGlobalConfig (param.ProcType);
					}
					else 
					{
						ProxyDownloader.AddDownloadRequest (UpdateConstant.GlobalConfigURL, UpdateConstant.GlobalHashChecksumFileName, EDownloadType.EGlobalList, param.ProcType, OnDownloadFinish);
					}
				} 
				else 
				{
					//把Hash列表存储到持久化目录
					UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.GlobalHashFileName);

					//复制或者下载GlobalConfig.txt
					ProxyDownloader.AddDownloadRequest (UpdateConstant.GlobalConfigURL, UpdateConstant.GlobalHashChecksumFileName, EDownloadType.EGlobalList, param.ProcType, OnDownloadFinish);
				}
				break;
			}
            }
        }

        //处理全局更新 配置表的更新逻辑
        private static void UpdateLogic_GlobalConfig(DownloadItem param)
        {
            switch (param.ProcType)
            {
                case EProcessType.ECopy:
			{
				UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.GlobalHashChecksumFileName);
				// Copy mode loads the list without updating the match flag.
				UpdateLogic_LoadGlobalConfig (param.ProcType);
				break;
			}
                case EProcessType.EDownload:
                case EProcessType.ECheck:
			{
				UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.GlobalHashChecksumFileName);
				// Hashes the list file just written to disk; a match with the stored global hash
				// sets the flag to 1, anything else sets it to 0. If the file is missing the hash
				// is null and the flag is left unchanged.
				string hashValue = GetSHA1Hash (param.DownloadType);
				if (!string.IsNullOrEmpty (hashValue)) {
					if (hashValue.CompareTo (UpdateUtil.GetLocalGlobalHashValue ()) != 0) {
						PlayerPrefs.SetInt (UpdateConstant.GlobalHashFileName, 0);
					} else {
						PlayerPrefs.SetInt (UpdateConstant.GlobalHashFileName, 1);
					}
				}
				UpdateLogic_LoadGlobalConfig (param.ProcType);
				break;
			}
            }
        }

        //处理版本更新 文件更新的逻辑
        private static void UpdateLogic_VersionHash(DownloadItem param)
        {
            // Only ECopy and EDownload are handled here; for other process types nothing further
            // is requested.
            switch (param.ProcType)
            {
                case EProcessType.ECopy:
                case EProcessType.EDownload:
                    string strVersionHash = UpdateUtil.GetLocalVersionHashValue();

			// Three cases follow. A changed or empty local hash saves the new hash and fetches the
			// list. An equal hash with the list missing or its flag at 0 refetches only the list.
			// Otherwise the local list is loaded directly.
			if (string.IsNullOrEmpty (strVersionHash) || strVersionHash.CompareTo (param.WWW.text) != 0) 
			{
				//把Hash列表存储到持久化目录
				UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.VersionHashFileName);

				//复制或者下载Version.txt
				ProxyDownloader.AddDownloadRequest (UpdateConstant.VersionConfigURL, UpdateConstant.VersionHashChecksumFileName, EDownloadType.EVersionList, param.ProcType, OnDownloadFinish);
			} 
			else if (!UpdateUtil.IsLocalVersionConfigFileExist () || PlayerPrefs.GetInt (UpdateConstant.VersionHashFileName, 0) == 0) 
			{
				ProxyDownloader.AddDownloadRequest (UpdateConstant.VersionConfigURL, UpdateConstant.VersionHashChecksumFileName, EDownloadType.EVersionList, param.ProcType, OnDownloadFinish);
			} 
			else 
			{
				//如果读取出来的哈希 == Temp上下载的哈希
				UpdateLogic_LoadVersionConfig (param);
			}
			break;
            }
        }

        //处理版本更新 配置表的更新逻辑
        private static void UpdateLogic_VersionConfig(DownloadItem param)
        {
            switch (param.ProcType)
            {
                case EProcessType.ECopy:
                case EProcessType.EDownload:
				{
					//把Version.txt存储到持久化目录
					UpdateFileUtil.SaveLocalConfigFile (param.WWW.bytes, UpdateConstant.VersionHashChecksumFileName);
					// Same match-flag logic as for the global list, checked against the stored
					// version hash.
					string hashValue = GetSHA1Hash (param.DownloadType);
					if (!string.IsNullOrEmpty (hashValue)) {
						if (hashValue.CompareTo (UpdateUtil.GetLocalVersionHashValue ()) != 0) {
							PlayerPrefs.SetInt (UpdateConstant.VersionHashFileName, 0);
						} else {
							PlayerPrefs.SetInt (UpdateConstant.VersionHashFileName, 1);
						}
					}
					UpdateLogic_LoadVersionConfig (param);
					break;
				}
            }
        }

        //GlobalConfig的配置表校验完成
        private static void UpdateLogic_LoadGlobalConfig(EProcessType procType)
        {
			// The version hash request reuses the process type that reached this step.
			GlobalConfig.Instance.LoadFromLocal ();

			//去下载Version/Version.txt版本表
			ProxyDownloader.AddDownloadRequest (UpdateConstant.VersionHashURL, UpdateConstant.VersionHashFileName, EDownloadType.EVersionHash, procType, OnDownloadFinish);
		}


        //VersionConfig的配置表校验完成
        private static void UpdateLogic_LoadVersionConfig(DownloadItem param)
        {
			VersionConfig.Instance.LoadFromLocal ();

			//如果打开VersionConfig成功 则去通知Server列表去打开Server列表
			int  nServerId = VersionConfig.Instance.GetServerIdByChannelAndVersion((int)ClientDef.ChannelType, ClientDef.ClientVersion.VerString);
			if(nServerId != 0)
            {
				ClientDef.InitServerId = nServerId;
                GameBase.AuthIP.Instance.LoadData();
            }

			//完成并且回调通知检平台SDK
			CallbackFinish(true);
		}

        /// <summary>
        /// Returns null when the local config file for the type does not exist, otherwise the hash
        /// of its full contents.
        /// </summary>
        private static string GetSHA1Hash(EDownloadType downloadType)
        {
            string strRelPath = UpdateFileUtil.CalcRelPathByDownloadType(downloadType);
            string strPath = UpdateFileUtil.CalcLocalConfigFileFullPath(strRelPath);
            if (!System.IO.File.Exists(strPath))
            {
                return null;
            }
            byte[] bytes = System.IO.File.ReadAllBytes(strPath);
            string hash = FenbeRio.FenbeRio.Instance.ComputeSHA1HashByBytes(bytes);

            return hash;
        }
    }
}
