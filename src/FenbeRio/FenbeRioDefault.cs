/*
 * Gives FenbeRio answers without any native call. Version and build come from the Version
 * constants, and disk space from the .NET drive API. Every other query returns a fixed empty
 * string, zero, false or None, and GoToDownloadPage does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FenbeRio
{
    /// <summary>
    /// Fallback implementation for platforms without a native caller. It returns empty or zero
    /// values so callers never get null from these strings; the free disk space is that of the
    /// drive holding the saved data.
    /// </summary>
    public class FenbeRioDefault : FenbeRio
    {
        public FenbeRioDefault()
            : base()
        { }
        public override string GetVersion()
        {
            // Builds "Major.Minor.Release", e.g. 1, 2 and 3 give "1.2.3". The build number is kept
            // apart in GetBuild.
            return string.Format("{0}.{1}.{2}", Version.Major, Version.Minor, Version.Release);
        }

        public override int GetBuild()
        {
            return Version.Build;
        }

        public override string GetGLRenderer()
        {
            return string.Empty;
        }

        public override string GetGLVersion()
        {
            return string.Empty;
        }

        public override NetProviderType GetNetProvider()
        {
            return NetProviderType.None;
        }

        public override float GetAvailableMemory()
        {
            return 0.0f;            
        }

        public override float GetUsedMemory()
        {
            return 0.0f;  
        }

        public override string GetMAC()
        {
            return string.Empty;
        }

        public override string GetIDFA()
        {
            return string.Empty;
        }

        public override string GetUA()
        {
            return string.Empty;
        }

        public override int GetADSubChannelId()
        {
            return 0;
        }

        public override long GetAvailableDiskSpace()
        {
            // Resolves persistentDataPath to an absolute path and takes its root, such as "C:\" or
            // "/". DriveInfo then returns the free bytes on that volume that are available to the
            // current user.
            return new System.IO.DriveInfo(System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(Application.persistentDataPath))).AvailableFreeSpace;
        }

        public override bool SetSkipBackup(string path)
        {
            return false;
        }

        /// <summary>
        /// Does nothing, so the url is dropped on platforms that use this class.
        /// </summary>
        public override void GoToDownloadPage(string url)
        {
        }

        public override string ComputeSHA1Hash(string srcStr)
        {
            return string.Empty;
        }

        public override string ComputeSHA1HashByBytes(byte[] stream)
        {
            return string.Empty;
        }

        public override string GetPackageFilePath()
        {
            return string.Empty;
        }
    }
}
