using System;
using UnityEngine;
using GameBase;

namespace GameUpdate {
    // 广告配置相关
    public class LoadAdvConfigLogic {
        static Action<bool> mCallback;

        public static string AdvVersionDirName = string.Empty;

        public static void Start(Action<bool> callback) {
            mCallback = callback;
#if UNITY_EDITOR || UNITY_EDITOR_WIN 
            // 广告地址获取
            AuthInfo info = GlobalConfig.Instance.GetAuthById(AuthIP.Instance.IpKey);
            if(info == null) {
                CallbackFinish(false);
            }
            DownloadFile(EDownloadType.E_DownloadType_WindowsAdvVersion, "adv_version.txt");
#else
            // 广告地址获取
            AuthInfo info = GlobalConfig.Instance.GetAuthById(AuthIP.Instance.IpKey);
            if(info == null) {
                CallbackFinish(false);
            }
            DownloadFile(EDownloadType.E_DownloadType_AndroidAdvVersion, "adv_version.txt");
#endif
        }

        static void CallbackFinish(bool success) {
            if (mCallback != null) {
                mCallback(success);
                mCallback = null;
            }
        }

        static void OnDownloadFinish(DownloadItem param) {
            if (ProxyDownloader.IsError(param)) {
                ProxyDownloader.Clear();
                CallbackFinish(false);
                return;
            }

            if (param.DownloadType == EDownloadType.E_DownloadType_AndroidAdvVersion
                || param.DownloadType == EDownloadType.E_DownloadType_WindowsAdvVersion) {
                UpdateLogic_SelectAdvVersionFile(param);
            } else if (param.DownloadType == EDownloadType.E_DownloadType_AndroidAdvHash
                || param.DownloadType == EDownloadType.E_DownloadType_WindowsAdvHash) {
                UpdateLogic_AdvHash(param);
            } else if(param.DownloadType == EDownloadType.E_DownloadType_WindowsAdvConfig
                || param.DownloadType == EDownloadType.E_DownloadType_AndroidAdvConfig) {
                UpdateLogic_AdvConfig(param);
            }
        }

        // 找到目录名称
        static void UpdateLogic_SelectAdvVersionFile(DownloadItem param) {
            AdvVersionDirName = param.WWW.text;
            if(string.IsNullOrEmpty(AdvVersionDirName)) {
                Debug.LogError("download adv_version not string!");
                CallbackFinish(false);
                return;
            }
#if UNITY_EDITOR || UNITY_EDITOR_WIN 
            DownloadFile(EDownloadType.E_DownloadType_WindowsAdvHash, "config.txt");
#else
            DownloadFile(EDownloadType.E_DownloadType_AndroidAdvHash, "config.txt");
#endif
        }

        // 创建config hash相关
        static void UpdateLogic_AdvHash(DownloadItem param) {
            string localContent = UpdateFileUtil.GetLocalConfigFileAnsiContent(param.DownloadType);
            if (string.IsNullOrEmpty(localContent) || localContent.CompareTo(param.WWW.text) != 0) {
                UpdateFileUtil.SaveLocalConfigFile(param.WWW.bytes, param.DownloadType);

#if UNITY_EDITOR || UNITY_EDITOR_WIN 
                DownloadFile(EDownloadType.E_DownloadType_WindowsAdvConfig, "config");
#else
                DownloadFile(EDownloadType.E_DownloadType_AndroidAdvConfig, "config");
#endif
            }
            else {
                // 如果本地不存在config的配置文件，就从服务器中下载
#if UNITY_EDITOR || UNITY_EDITOR_WIN 
                if(!UpdateFileUtil.IsLocalConfigFileExist(EDownloadType.E_DownloadType_WindowsAdvConfig) || PlayerPrefs.GetInt("ConfigIsOkay", 0) == 0) {
#else 
                if(!UpdateFileUtil.IsLocalConfigFileExist(EDownloadType.E_DownloadType_AndroidAdvConfig) || PlayerPrefs.GetInt("ConfigIsOkay", 0) == 0) {
#endif
                    // 下载文件内容
#if UNITY_EDITOR || UNITY_EDITOR_WIN 
                    DownloadFile(EDownloadType.E_DownloadType_WindowsAdvConfig, "config");
#else
                    DownloadFile(EDownloadType.E_DownloadType_AndroidAdvConfig, "config");
#endif
                }
                else {
                    // 获取
                    LoadConfig();
                }
            }
        }

        // 设置广告配置
        static void UpdateLogic_AdvConfig(DownloadItem param) {
            UpdateFileUtil.SaveLocalConfigFile(param.WWW.bytes, param.DownloadType);
            
            string localFileSha1 = UpdateFileUtil.CalcLocalConifigFileSha1(param.DownloadType);
            if(!string.IsNullOrEmpty(localFileSha1)) {
                if(localFileSha1.CompareTo(UpdateFileUtil.GetLocalConfigFileAnsiContent(EDownloadType.E_DownloadType_AndroidAdvHash)) != 0) {
                    PlayerPrefs.SetInt("ConfigIsOkay", 0);
                }
                else {
                    PlayerPrefs.SetInt("ConfigIsOkay", 1);
                }
            }

            LoadConfig();
        }

        // 配置广告的内容
        static void LoadConfig() {
#if UNITY_EDITOR || UNITY_EDITOR_WIN 
            string cotent = UpdateFileUtil.GetLocalConfigFileUTF8Content(EDownloadType.E_DownloadType_WindowsAdvConfig);
#else
            string cotent = UpdateFileUtil.GetLocalConfigFileUTF8Content(EDownloadType.E_DownloadType_AndroidAdvConfig);
#endif
            AdvConfig.Instance.LoadFromString(cotent);
            CallbackFinish(true);
        }

        static void DownloadFile(EDownloadType downloadType, string fileName) {
            string requestUrl = UpdateFileUtil.CalcRemoteFileURL(downloadType, fileName);
            ProxyDownloader.AddDownloadRequest(requestUrl,fileName, downloadType, EProcessType.E_ProcessType_Async, OnDownloadFinish);
        }
    }
}
