using UnityEngine;

namespace FenbeRio
{
    /// <summary>
    /// The carrier or network the device is on, as GetNetProvider reports it.
    /// </summary>
    public enum NetProviderType
    {
        None,
        Local,
        Carrier,
        ChinaMobileGSM,
        ChinaUnicomGSM,
        ChinaTelecomCDMA,
        ChinaOtherNet,
        OtherCountryNet,
        Other
    }

    /// <summary>
    /// Device and platform services (version, memory, disk, hashing, package path). Instance is
    /// the implementation for the platform the game runs on.
    /// </summary>
    public abstract class FenbeRio
    {
        private static FenbeRio mInstance;

        public static FenbeRio Instance
        {
            get
            {
                if (mInstance == null)
                {
                    if (Application.platform == RuntimePlatform.Android) mInstance = new FenbeRioAndroid();
                    else if (Application.platform == RuntimePlatform.IPhonePlayer) mInstance = new FenbeRioIOS();
                    else mInstance = new FenbeRioDefault();
                }
                return mInstance;
            }
        }

        public abstract string GetVersion();
        public abstract int GetBuild();
        public abstract string GetGLRenderer();
        public abstract string GetGLVersion();
        public abstract NetProviderType GetNetProvider();
        public abstract float GetAvailableMemory();
        public abstract float GetUsedMemory();
        public abstract string GetMAC();
        public abstract string GetIDFA();
        public abstract string GetUA();
        public abstract int GetADSubChannelId();
        public abstract long GetAvailableDiskSpace();
        public abstract bool SetSkipBackup(string path);
        public abstract void GoToDownloadPage(string url);
        public abstract string ComputeSHA1Hash(string srcStr);
        public abstract string ComputeSHA1HashByBytes(byte[] stream);
        public abstract string GetPackageFilePath();
    }
}
