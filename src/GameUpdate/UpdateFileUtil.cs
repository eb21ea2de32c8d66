/*
 * Static helpers that map update and advert download types and file names to three kinds of
 * location: local files under persistentDataPath, package URLs under streamingAssets, and remote
 * URLs on the update host. Remote update URLs are built from the UpdateHost of the AuthInfo found
 * by the current IP key, then the platform path, the build number, a per-type folder and the file
 * name. Saves create missing folders and overwrite existing files, and config saves and CreateDir
 * also call FenbeRio's SetSkipBackup on the folder. Most joins go through JoinPath, which glues
 * parts with '/'. CalcRemoteRelDirByDownloadType reads UpdateController.UpdateVerDirName, so
 * remote list and version URLs depend on that value being set before they are built.
 */
using UnityEngine;
using System;
using System.IO;

namespace GameUpdate
{
    // 非MONOBehaviour 普通C#类，包含一些工具函数
    public class UpdateFileUtil
    {

        /// <summary>
        /// Every member is static, so an instance holds no state and the constructor has nothing to
        /// set up.
        /// </summary>
        public UpdateFileUtil()
        {

        }
        // 文件拷贝
        // @File.Copy不支持dir to dir的拷贝，支持file to dir拷贝
        public static bool CopyFile(string src, string des)
        {
            // When NGUITools.fileAccess is false, nothing is copied and the caller gets false, the
            // same result as a missing source file.
            if (NGUITools.fileAccess == false) return false;

            if (!System.IO.File.Exists(src))
                // 源文件不存在
                return false;

            // Passing true overwrites an existing destination file. Exceptions from File.Copy are
            // not caught here and reach the caller.
            System.IO.File.Copy(src, des, true);
            return true;
        }

        public static bool CreateDir(string dir)
        {
            string dirPath = dir;
            // An existing directory still gets SetSkipBackup, so both branches leave the folder
            // marked the same way.
            if (Directory.Exists(dirPath))
            {
                //目录已经存在
                FenbeRio.FenbeRio.Instance.SetSkipBackup(dirPath);
                return true;
            }
            else
            {
                try
                {
                    // CreateDirectory also creates any missing parent folders. A failure is logged
                    // and turned into false rather than thrown.
                    DirectoryInfo dirInfo = Directory.CreateDirectory(dirPath);
                    FenbeRio.FenbeRio.Instance.SetSkipBackup(dirPath);
                    return true;
                }
                catch (Exception ex)
                {
                    Debug.LogError("更新：创建目录失败: " + ex.Message);
                    return false;
                }
            }
        }

        public static bool IsFileExist(string path)
        {
            return File.Exists(path);
        }

        // 将两个路径用'/'拼接一起
        // 不考虑包含'.'的文件路径
        public static string JoinPath(string first, string second)
        {
            // If either part is null or empty, the other comes back untouched with its own
            // separators, e.g. JoinPath("", "a/") returns "a/".
            if (string.IsNullOrEmpty(first))
                return second;
            if (string.IsNullOrEmpty(second))
                return first;

            string firstPath = first;
            string secondPath = second;
            // Only one trailing separator is removed. JoinPath("root/", "\\Asset") gives
            // "root/Asset", but "root//" joined with "b" gives "root//b".
            if (firstPath[firstPath.Length - 1] == '/' || firstPath[firstPath.Length - 1] == '\\')
            {
                // 末尾的'/'去掉
                firstPath = firstPath.Substring(0, firstPath.Length - 1);
            }

            // Only one leading separator is removed. If second is just "/", it becomes empty and
            // the result ends in '/', e.g. "a/".
            if (secondPath[0] == '/' || secondPath[0] == '\\')
            {
                // 开始的'/'去掉
                secondPath = secondPath.Substring(1, second.Length - 1);
            }

            // Backslashes inside either part are kept, so only the joint is normalised to '/'.
            return firstPath + "/" + secondPath;
        }


        // 得到安装包内文件URL
        public static string CalcPackageConfigFileURL(string fileName)
        {
            string url = JoinPath(Application.streamingAssetsPath, fileName);
            if (!url.Contains("file://"))
            {
                // Android安装包内的文件，都要通过file://来访问
                url = "file://" + url;
            }

            return url;
        }



        // 根据下载类型，填充下载的文件自己的相对路径
        public static string CalcRelPathByDownloadType(EDownloadType downloadType)
        {
            // Global config and stream asset hash share one relative path. Any type not listed,
            // such as EFiles, falls through to the empty string below.
            switch (downloadType)
            {
                case EDownloadType.EGlobalConfig:
                case EDownloadType.EStreamAssetHash:
                    return "Global/update.bin";
                case EDownloadType.EGlobalHash:
                    return "Global/update.bin.hash";
                case EDownloadType.EVersionConfig:
                    return "Version/update.bin";
                case EDownloadType.EVersionHash:
                    return "Version/update.bin.hash";
                case EDownloadType.EDynListFile:
                    return "UpdateList/update.bin";
                case EDownloadType.EDynListHash:
                    return "UpdateList/update.bin.hash";
                case EDownloadType.EStaticListFile:
                    return "NoneUpdateList/update.bin";
                case EDownloadType.EStaticListHash:
                    return "NoneUpdateList/update.bin.hash";
                case EDownloadType.EGlobalList:
                    return UpdateConstant.GlobalHashChecksumFileName;
                case EDownloadType.EVersionList:
                    return UpdateConstant.VersionHashChecksumFileName;
            }

            return string.Empty;
        }

        public static string CalcRelDirByDownloadType(EDownloadType downloadType)
        {
            // Only the dynamic and static list types get a local subfolder. Config, hash, EFiles
            // and unlisted types map to empty, so their files sit directly under the base folder.
            switch (downloadType)
            {
                case EDownloadType.EGlobalConfig:
                case EDownloadType.EGlobalHash:
                case EDownloadType.EVersionConfig:
                case EDownloadType.EVersionHash:
                    return string.Empty;
                case EDownloadType.EDynListHash:
                case EDownloadType.EDynListFile:
                    return "UpdateList";
                case EDownloadType.EStaticListHash:
                case EDownloadType.EStaticListFile:
                    return "NoneUpdateList";
                case EDownloadType.EFiles:
                    {
                        return string.Empty;
                    }
            }

            return string.Empty;
        }

        // 根据操作与要下载的文件，计算出要下载的文件相对url
        public static string CalcRemoteRelDirByDownloadType(EDownloadType downloadType)
        {
            // This builds two tables. With no version folder name, folders are relative to the
            // build root. Otherwise the version and list folders are nested under
            // UpdateVerDirName. Global config and hash stay at the build root in both cases.
            // Unlike the local table, the Version types get a "Version" folder remotely.
            if (UpdateController.UpdateVerDirName == string.Empty)
            {
                switch (downloadType)
                {
                    case EDownloadType.EGlobalConfig:
                    case EDownloadType.EGlobalHash:
                        return string.Empty;
                    case EDownloadType.EVersionConfig:
                    case EDownloadType.EVersionHash:
                        return "Version";
                    case EDownloadType.EDynListHash:
                    case EDownloadType.EDynListFile:
                        return "UpdateList";
                    case EDownloadType.EStaticListHash:
                    case EDownloadType.EStaticListFile:
                        return "NoneUpdateList";
                    case EDownloadType.EFiles:
                        {
                            // 其中下载文件的路径又要区分
                            return string.Empty;
                        }
                }
                return string.Empty;
            }
            else
            {
                switch (downloadType)
                {
                    case EDownloadType.EGlobalConfig:
                    case EDownloadType.EGlobalHash:
                        return string.Empty;
                    case EDownloadType.EVersionConfig:
                    case EDownloadType.EVersionHash:
                        // For example, with UpdateVerDirName "dirA" this gives "dirA/Version".
                        return JoinPath(UpdateController.UpdateVerDirName, "Version");
                    case EDownloadType.EDynListHash:
                    case EDownloadType.EDynListFile:
                        return JoinPath(UpdateController.UpdateVerDirName, "UpdateList");
                    case EDownloadType.EStaticListHash:
                    case EDownloadType.EStaticListFile:
                        return JoinPath(UpdateController.UpdateVerDirName, "NoneUpdateList");
                    case EDownloadType.EFiles:
                        {
                            // 其中下载文件的路径又要区分
                            return string.Empty;
                        }
                }
                return string.Empty;
            }
        }


        // 计算出安装包内资源文件全路径
        public static string CalcPackageAssetFileURL(string fileName, EDownloadType downloadType)
        {
            string pathHost = string.Empty;
            // relDirPath is often empty. Path.Combine returns the first path unchanged for an
            // empty second part, so no doubled separator appears.
            string relDirPath = CalcRelDirByDownloadType(downloadType);

            // When the unlock package is enabled, files come from the folder FenbeRio reports,
            // falling back to streaming assets if that is empty.
            if (ClientDef.IsUnlockPachageEnable)
            {
                pathHost = FenbeRio.FenbeRio.Instance.GetPackageFilePath();

                if (string.IsNullOrEmpty(pathHost))
                {
                    // This is the same Asset and relDir layout as the non-unlock branch, so both
                    // package locations share one folder structure.
                    pathHost = Path.Combine(Application.streamingAssetsPath, "Asset");
                    pathHost = Path.Combine(pathHost, relDirPath);
                }
                else
                {
                    pathHost = Path.Combine(pathHost, "Asset");
                    pathHost = Path.Combine(pathHost, relDirPath);
                }

                pathHost = Path.Combine(pathHost, fileName);
            }
            else
            {
                // Path.Combine inserts the platform separator, unlike JoinPath. On Windows the
                // result can therefore contain '\\' rather than '/'.
                pathHost = Path.Combine(Application.streamingAssetsPath, "Asset");
                pathHost = Path.Combine(pathHost, relDirPath);
                pathHost = Path.Combine(pathHost, fileName);
            }			

            // As in CalcPackageConfigFileURL, the scheme is prefixed only when it is not already
            // present anywhere in the path.
            if (!pathHost.Contains("file://"))
            {
                pathHost = "file://" + pathHost;
            }

            //加载B包内存替换以后的资源，有前缀搜索路径差异的问题
            if (pathHost.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                if (!pathHost.Contains("file:///"))
                {
                    pathHost = pathHost.Replace("file://", "file:///");
                }
            }

            return pathHost;

        }

        /// <summary>
        /// Config files sit directly under the persistent root, e.g. "Global/update.bin" maps to
        /// "&lt;persistentDataPath&gt;/Global/update.bin".
        /// </summary>
        public static string CalcLocalConfigFileFullPath(string relPath)
        {
            string localPath = string.Empty;
            localPath = Application.persistentDataPath;
            localPath = UpdateFileUtil.JoinPath(localPath, relPath);


            return localPath;
        }

        /// <summary>
        /// Downloaded assets go into an Asset folder under the persistent root, mirroring the Asset
        /// folder inside the package.
        /// </summary>
        public static string CalcLocalAssetFileFullPath(string relPath)
        {
            string localPath = string.Empty;
            localPath = Application.persistentDataPath;
            localPath = UpdateFileUtil.JoinPath(localPath, "Asset");
            localPath = UpdateFileUtil.JoinPath(localPath, relPath);

            return localPath;
        }

        /// <summary>
        /// Advert files get their own ResourceAdv folder under the persistent root.
        /// </summary>
        public static string CalcLocalAdvFullPath(string relPath)
        {
            string localPath = string.Empty;
            localPath = Application.persistentDataPath;
            localPath = UpdateFileUtil.JoinPath(localPath, "ResourceAdv");
            localPath = UpdateFileUtil.JoinPath(localPath, relPath);

            return localPath;
        }

        public static void SaveLocalConfigFile(byte[] data, string relPath)
        {
            // Null data returns silently without a log. An empty array still creates or truncates
            // the file to zero bytes.
            if (data == null)
                return;

            string filePath = CalcLocalConfigFileFullPath(relPath);

            System.IO.FileStream fs = null;
            // The folder is cut at the last '/'. JoinPath inserts one between the root and
            // relPath, so a '/' is present whenever relPath is non-empty. This runs outside the
            // try, unlike in SaveLocalAssetFile.
            string dirPath = filePath.Substring(0, filePath.LastIndexOf('/'));
            try
            {
                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.DirectoryInfo d = System.IO.Directory.CreateDirectory(dirPath);
                }

                // File.Create truncates an existing file, so the new bytes replace the old content
                // completely.
                fs = System.IO.File.Create(filePath);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("更新：创建本地文件失败: " + e.Message);
                return;
            }


            fs.Write(data, 0, data.Length);
            fs.Close();

            // The containing folder is marked, not the file. Asset saves below do not make this
            // call.
            FenbeRio.FenbeRio.Instance.SetSkipBackup(dirPath);
        }

        public static byte[] LoadLocalConfigFile(string relPath)
        {
            string filePath = CalcLocalConfigFileFullPath(relPath);
            // A missing file yields null rather than an exception. The content and SHA1 helpers
            // further down pass that null on.
            if (System.IO.File.Exists(filePath))
            {
                return System.IO.File.ReadAllBytes(filePath);
            }
            return null;
        }

        public static byte[] LoadLocalAdvFile(string relPath)
        {
            // This reads from the Asset folder via CalcLocalAssetFileFullPath, while
            // LoadAdvPicFile reads from ResourceAdv.
            string filePath = CalcLocalAssetFileFullPath(relPath);
            if (System.IO.File.Exists(filePath))
            {
                return System.IO.File.ReadAllBytes(filePath);
            }

            return null;
        }

        public static byte[] LoadAdvPicFile(string relPath)
        {
            // ResourceAdv is where CalcLocalFileFullPath places the advert and image download
            // types.
            string filePath = CalcLocalAdvFullPath(relPath);
            if (System.IO.File.Exists(filePath))
            {
                return System.IO.File.ReadAllBytes(filePath);
            }

            return null;
        }

        public static void SaveLocalAssetFile(byte[] data, string relPath)
        {
            if (data == null)
                return;

            string filePath = CalcLocalAssetFileFullPath(relPath);

            System.IO.FileStream fs = null;
            try
            {
                // Here the folder split sits inside the try, so a bad path is logged and the save
                // is skipped instead of throwing.
                string dirPath = filePath.Substring(0, filePath.LastIndexOf('/'));
                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.DirectoryInfo d = System.IO.Directory.CreateDirectory(dirPath);
                }

                fs = System.IO.File.Create(filePath);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("更新：创建本地文件失败: " + e.Message);
                return;
            }


            // Flush pushes buffered bytes to disk before Close releases the handle.
            fs.Write(data, 0, data.Length);
            //写入文件流
            fs.Flush();
            //flush之后，关闭file stream
            fs.Close();
        }


        // 拼接下载的各种文件的URL
        public static string GetPackageUrl(string fileName)
        {
            // A missing AuthInfo or an empty host returns null here, while CalcRemoteUrl returns
            // an empty string in the same cases, so callers must check for different values.
            AuthInfo authInfo = GlobalConfig.Instance.GetAuthById(GameBase.AuthIP.Instance.IpKey);
            if (authInfo == null)
            {
                Debug.LogError("更新：根据IPKEY 解析出AuthInfo为空： IpKey= " + GameBase.AuthIP.Instance.IpKey);
                return null;
            }
            else
            {
                if (string.IsNullOrEmpty(authInfo.UpdateHost))
                {
                    Debug.LogError("更新：从AuthInfo中解析出UpdateHost为空： IpKey= " + GameBase.AuthIP.Instance.IpKey);
                    return null;
                }
            }

            // With host "H", platform path "P" and BuildNum 100, this builds "H/P/100", and the
            // final line appends "/name".
            string updateHostUrl = JoinPath(authInfo.UpdateHost, GlobalConfig.Instance.GetUrlByPlatForm(ClientDef.ClientPlatform));

            updateHostUrl = JoinPath(updateHostUrl, string.Format("{0}", ClientDef.ClientVersion.BuildNum));

            // fileName is appended with a plain '/', not JoinPath, so a leading separator in
            // fileName is kept and doubles the slash.
            return updateHostUrl + "/" + fileName;
        }


        // 拆分下载后存盘的文件路径
        // 因为Global包存到永久存储区的文件目录要和服务器上的一致
        public static string CalcRemoteUrl(string fileName, EDownloadType downloadType)
        {
            AuthInfo authInfo = GlobalConfig.Instance.GetAuthById(GameBase.AuthIP.Instance.IpKey);
            if (authInfo == null)
            {
                Debug.LogError("更新：根据IPKEY 解析出AuthInfo为空： IpKey= " + GameBase.AuthIP.Instance.IpKey);
                return string.Empty;
            }
            else
            {
                if (string.IsNullOrEmpty(authInfo.UpdateHost))
                {
                    Debug.LogError("更新：从AuthInfo中解析出UpdateHost为空： IpKey= " + GameBase.AuthIP.Instance.IpKey);
                    return string.Empty;
                }
            }

            string url = JoinPath(authInfo.UpdateHost, GlobalConfig.Instance.GetUrlByPlatForm(ClientDef.ClientPlatform));

            url = JoinPath(url, string.Format("{0}", ClientDef.ClientVersion.BuildNum));

            // A per-type folder is inserted only when one exists. For example, EDynListFile with
            // no UpdateVerDirName gives "H/P/100/UpdateList/name", and EGlobalConfig gives
            // "H/P/100/name".
            string path = CalcRemoteRelDirByDownloadType(downloadType);
            if (!string.IsNullOrEmpty(path))
            {
                url = JoinPath(url, path);
            }

            return JoinPath(url, fileName);
        }

        // 按下载类型计算本地文件全路径：广告图片在ResourceAdv下，哈希、配置与安装包在存储根目录，其余资源在Asset下
        public static string CalcLocalFileFullPath(EDownloadType downloadType, string fileName)
        {
            switch (downloadType)
            {
                case EDownloadType.E_DownloadType_Adv:
                case EDownloadType.E_DownloadType_AdvHash:
                case EDownloadType.EDownloadType_Img:
                case EDownloadType.EDownloadType_ImgUrl:
                case EDownloadType.EDownloadType_OSSImg:
                case EDownloadType.EDownloadType_OSSImgUrl:
                    return CalcLocalAdvFullPath(fileName);
                case EDownloadType.E_DownloadType_Hash:
                case EDownloadType.E_DownloadType_APK:
                    return CalcLocalConfigFileFullPath(fileName);
            }
            return CalcLocalAssetFileFullPath(fileName);
        }

        // 广告文件都在更新服务器的adv目录下：版本文件在其根上，其余文件在版本文件给出的目录中
        public static string CalcRemoteFileURL(EDownloadType downloadType, string fileName)
        {
            // A null AuthInfo and an empty UpdateHost share this check and this log message.
            AuthInfo authInfo = GlobalConfig.Instance.GetAuthById(GameBase.AuthIP.Instance.IpKey);
            if (authInfo == null || string.IsNullOrEmpty(authInfo.UpdateHost))
            {
                Debug.LogError("更新：根据IPKEY 解析出AuthInfo为空： IpKey= " + GameBase.AuthIP.Instance.IpKey);
                return string.Empty;
            }

            // Advert URLs skip the platform path and build number. A non-version type gives
            // "H/adv/<AdvVersionDirName>/name", while the Android and Windows version types give
            // "H/adv/name".
            string url = JoinPath(authInfo.UpdateHost, "adv");
            if (downloadType != EDownloadType.E_DownloadType_AndroidAdvVersion && downloadType != EDownloadType.E_DownloadType_WindowsAdvVersion)
            {
                url = JoinPath(url, LoadAdvConfigLogic.AdvVersionDirName);
            }
            return JoinPath(url, fileName);
        }

        // 广告配置文件按下载类型存放在存储根目录的AdvConfig下
        private static string CalcAdvConfigRelPath(EDownloadType downloadType)
        {
            // The enum member's name becomes the file name, so renaming an EDownloadType member
            // changes where its config is stored and read.
            return JoinPath(UpdateConstant.LocalAdv, downloadType.ToString());
        }

        public static void SaveLocalConfigFile(byte[] data, EDownloadType downloadType)
        {
            // This goes through the relPath overload, so it gets folder creation and SetSkipBackup
            // as well.
            SaveLocalConfigFile(data, CalcAdvConfigRelPath(downloadType));
        }

        public static bool IsLocalConfigFileExist(EDownloadType downloadType)
        {
            return IsFileExist(CalcLocalConfigFileFullPath(CalcAdvConfigRelPath(downloadType)));
        }

        public static string GetLocalConfigFileAnsiContent(EDownloadType downloadType)
        {
            // Encoding.ASCII decodes 7-bit text. Bytes above 127 come out as '?'.
            return BytesToAnsiString(LoadLocalConfigFile(CalcAdvConfigRelPath(downloadType)));
        }

        public static string GetLocalConfigFileUTF8Content(EDownloadType downloadType)
        {
            return UpdateUtil.BytesToUTF8String(LoadLocalConfigFile(CalcAdvConfigRelPath(downloadType)));
        }

        // 本地配置文件的SHA1，文件不存在时为空
        public static string CalcLocalConifigFileSha1(EDownloadType downloadType)
        {
            byte[] data = LoadLocalConfigFile(CalcAdvConfigRelPath(downloadType));
            // The whole file is read into memory and hashed over its raw bytes.
            return data == null ? null : FenbeRio.FenbeRio.Instance.ComputeSHA1HashByBytes(data);
        }

        /// <summary>
        /// The entries of a file list ("relpath,hash,size" lines); the list carries no version, so
        /// it is 0.
        /// </summary>
        public static void ParseFileInfoList(byte[] data, out System.Collections.Generic.List<GameUpdate.FileInfo> list, out int version)
        {
            // Entries come in the enumeration order of the Values collection that ParseList
            // returns.
            list = new System.Collections.Generic.List<GameUpdate.FileInfo>(UpdateUtil.ParseList(data).Values);
            // version is always 0, whatever the data.
            version = 0;
        }

        public static string BytesToAnsiString(byte[] data)
        {
            // Null input gives null output, so a missing file passed through LoadLocalConfigFile
            // stays null.
            return data == null ? null : System.Text.Encoding.ASCII.GetString(data);
        }
    }
}
