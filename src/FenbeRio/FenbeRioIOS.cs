/*
 * Answers FenbeRio queries on iOS by passing them to FenbeRioCallerIOS. Only the build text is
 * converted to int, and the memory figures to float. As on Android, the network provider is worked
 * out in C#. Reachability gives the broad case, and on carrier data an "MCC|MNC" string from the
 * native side is split and checked against the same operator table. Disk space is always 0 here
 * and the package path always empty.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FenbeRio
{
    /// <summary>
    /// iOS implementation of FenbeRio backed by FenbeRioCallerIOS. Disk space and package path are
    /// fixed here.
    /// </summary>
    public class FenbeRioIOS : FenbeRio
    {
        public FenbeRioIOS()
            : base()
        { }
        public override string GetVersion()
        {
            return FenbeRioCallerIOS.GetVersion();
        }

        public override int GetBuild()
        {
            // The build arrives as text from the native side and is parsed to an int by
            // CastUtil.ParseInt.
            return CastUtil.ParseInt(FenbeRioCallerIOS.GetBuild());
        }

        public override string GetGLRenderer()
        {
            return FenbeRioCallerIOS.GetGLRenderer();
        }

        public override string GetGLVersion()
        {
            return FenbeRioCallerIOS.GetGLVersion();
        }

        public override NetProviderType GetNetProvider()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return NetProviderType.None;
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return NetProviderType.Local;
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                string networkOperator = FenbeRioCallerIOS.GetCellularProvider();
                string[] delimiterString = { "|" };
                // RemoveEmptyEntries drops blank parts, so only a string with exactly two
                // non-empty parts is matched. "460|00" yields ChinaMobileGSM, while "460|" or ""
                // yields fewer than two parts and plain Carrier. Unlike Android, the MNC is
                // compared in full, so "460|001" matches none of the listed codes and gives
                // ChinaOtherNet.
                string[] arrayList = networkOperator.Split(delimiterString, StringSplitOptions.RemoveEmptyEntries);
                if (arrayList.Length == 2)
                {
                    string sMCC = arrayList[0];
                    string sMNC = arrayList[1];
                    // Same MCC/MNC table as FenbeRioAndroid; keep the two in sync.
                    if (sMCC == "460")
                    {
                        if (sMNC == "00" || sMNC == "02" || sMNC == "07" || sMNC == "08")
                        {
                            return NetProviderType.ChinaMobileGSM;
                        }
                        else if (sMNC == "01" || sMNC == "06")
                        {
                            return NetProviderType.ChinaUnicomGSM;
                        }
                        else if (sMNC == "03" || sMNC == "05")
                        {
                            return NetProviderType.ChinaTelecomCDMA;
                        }
                        else
                        {
                            return NetProviderType.ChinaOtherNet;
                        }
                    }
                    else
                    {
                        return NetProviderType.OtherCountryNet;
                    }
                }
                else
                {
                    return NetProviderType.Carrier;
                }
            }
            else
            {
                return NetProviderType.Other;
            }
        }

        public override float GetAvailableMemory()
        {
            // Unlike Android and FenbeRioDefault, which return 0, this value comes from the native
            // side and is cast to the float the base method returns.
            return (float)FenbeRioCallerIOS.GetAvailableMemory();
        }

        public override float GetUsedMemory()
        {
            return (float)FenbeRioCallerIOS.GetUsedMemory();
        }

        public override string GetMAC()
        {
            return FenbeRioCallerIOS.GetMAC();
        }

        public override string GetIDFA()
        {
            return FenbeRioCallerIOS.GetIDFA();
        }

        public override string GetUA()
        {
            return FenbeRioCallerIOS.GetUA();
        }

        public override int GetADSubChannelId()
        {
            return FenbeRioCallerIOS.GetADSubChannelId();
        }

        public override long GetAvailableDiskSpace()
        {
            // Always 0 on iOS. Of the shown implementations, only FenbeRioDefault measures a drive
            // itself.
            return 0;
        }

        public override bool SetSkipBackup(string path)
        {
            // The native result is returned as is. The Android and default versions return false
            // for every path.
            return FenbeRioCallerIOS.SetSkipBackup(path);
        }

        public override void GoToDownloadPage(string url)
        {
            FenbeRioCallerIOS.GoToDownloadPage(url);
        }

        public override string ComputeSHA1Hash(string srcStr)
        {
            return FenbeRioCallerIOS.ComputeSHA1Hash(srcStr);
        }

        public override string ComputeSHA1HashByBytes(byte[] stream)
        {
            return FenbeRioCallerIOS.ComputeSHA1HashByBytes(stream);
        }

        public override string GetPackageFilePath()
        {
            // An empty path makes ABContainer.GetFullURL read local bundles from StreamingAssets,
            // even when ClientDef.IsUnlockPachageEnable is set.
            return string.Empty;
        }
    }
}
