using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XMLParser;

namespace GameUpdate
{
    /// <summary>
    /// The global config: the servers (Auth/Node: Id, Name, IP, Port, UpdateHost) and the update
    /// folder of each platform (Platform/Node: Id = the platform's name, Url). Loading it registers
    /// the servers with AuthIP. It comes from the package or from the copy the update saved.
    /// </summary>
    public class GlobalConfig
    {
        private static GlobalConfig mInstance;

        private readonly Dictionary<int, AuthInfo> mAuths = new Dictionary<int, AuthInfo>();
        private readonly Dictionary<string, string> mPlatformUrls = new Dictionary<string, string>();

        /// <summary>
        /// Created on first access; every later access returns the same instance.
        /// </summary>
        public static GlobalConfig Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new GlobalConfig();
                return mInstance;
            }
        }

        /// <summary>Reads the config shipped in the package, then calls back.</summary>
        public void LoadFromPackage(Action callback)
        {
            string url = UpdateFileUtil.CalcPackageConfigFileURL(UpdateFileUtil.JoinPath(UpdateConstant.LocalGlobalConfigDir, UpdateConstant.GlobalConfigFileName));
            CoroutineUtil.StartWWW(new WWW(url), delegate (WWW www)
            {
                // The callback runs whether or not the read succeeded. On an error the previously
                // loaded servers and urls stay in place.
                if (string.IsNullOrEmpty(www.error))
                    LoadFromBytes(www.bytes);
                else
                    Debug.LogError("GlobalConfig:LoadFromPackage:" + www.error);
                if (callback != null)
                    callback();
            });
        }

        public bool LoadFromLocal()
        {
            string fileName = UpdateFileUtil.CalcLocalConfigFileFullPath(UpdateConstant.GlobalHashChecksumFileName);
            // A missing file gives false and leaves the current data unchanged. Otherwise the
            // result is that of LoadFromBytes.
            if (!UpdateFileUtil.IsFileExist(fileName))
            {
                Debug.LogError("GlobalConfig:LoadFromLocal:Not Found!" + fileName);
                return false;
            }
            return LoadFromBytes(File.ReadAllBytes(fileName));
        }

        public bool LoadFromBytes(byte[] bytes)
        {
            // Clearing first makes a reload replace both maps instead of merging into them. If
            // parsing then throws, both maps are left empty.
            mAuths.Clear();
            mPlatformUrls.Clear();
            XMLNode rootNode = new XMLParser.XMLParser().Parse(UpdateUtil.BytesToUTF8String(bytes));
            XMLNodeList authNodeLst = rootNode.GetNodeList("Auth.0.Node");
            if (authNodeLst != null)
            {
                foreach (XMLNode node in authNodeLst)
                {
                    AuthInfo auth = new AuthInfo();
                    // A missing or malformed Id or Port reads as 0.
                    auth.Id = CastUtil.ParseInt(node.GetValue("Id"));
                    auth.Name = node.GetValue("Name");
                    auth.IP = node.GetValue("IP");
                    auth.Port = CastUtil.ParseInt(node.GetValue("Port"));
                    auth.UpdateHost = node.GetValue("UpdateHost");
                    // A repeated Id replaces the earlier entry instead of throwing, and the server
                    // is registered with AuthIP again.
                    mAuths[auth.Id] = auth;
                    GameBase.AuthIP.Instance.UpdateIPItem(auth.Id, auth.Name, auth.IP, auth.Port);
                }
            }
            XMLNodeList platformNodeLst = rootNode.GetNodeList("Platform.0.Node");
            if (platformNodeLst != null)
            {
                foreach (XMLNode node in platformNodeLst)
                    mPlatformUrls[node.GetValue("Id")] = node.GetValue("Url");
            }
            // Always true, even when no Auth or Platform nodes were found.
            return true;
        }

        public AuthInfo GetAuthById(int id)
        {
            AuthInfo auth;
            return mAuths.TryGetValue(id, out auth) ? auth : null;
        }

        public string GetUrlByPlatForm(RuntimePlatform platform)
        {
            string url;
            // The key is the enum's name; for example RuntimePlatform.Android looks up "Android".
            // An unknown platform gives string.Empty, not null.
            return mPlatformUrls.TryGetValue(platform.ToString(), out url) ? url : string.Empty;
        }
    }
}
