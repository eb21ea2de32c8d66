/*
 * Answers the FenbeRio queries on Android, mostly by passing on whatever FenbeRioCallerAndroid
 * returns, unchanged. The one decision made in C# is the network provider. Unity's reachability
 * picks the broad case, and only on a carrier data network is the native operator code split into
 * MCC and MNC and matched against a fixed table. The class declares no fields, so each forwarded
 * call asks the native side afresh.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FenbeRio
{
    /// <summary>
    /// Android implementation of FenbeRio; most values come from FenbeRioCallerAndroid, and memory
    /// queries and SetSkipBackup are fixed here.
    /// </summary>
    public class FenbeRioAndroid : FenbeRio
    {
        public FenbeRioAndroid()
            : base()
        { }
        public override string GetVersion()
        {
            return FenbeRioCallerAndroid.GetVersion();
        }

        public override int GetBuild()
        {
            // The native side reports the build as text, and CastUtil.ParseInt turns it into the
            // int the base class expects.
            return CastUtil.ParseInt(FenbeRioCallerAndroid.GetBuild());
        }

        public override string GetGLRenderer()
        {
            return FenbeRioCallerAndroid.GetGLRenderer();
        }

        public override string GetGLVersion()
        {
            return FenbeRioCallerAndroid.GetGLVersion();
        }

        public override NetProviderType GetNetProvider()
        {
            // The cases are tested in order: not reachable, then local network, then carrier data.
            // A reachability value matching none of them returns Other.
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
                string networkOperator = FenbeRioCallerAndroid.GetCellularProvider();
                // The operator string is read as a 3-digit MCC followed by an MNC, of which only
                // the next 2 digits are used. Anything shorter than 5 characters can't hold both,
                // so it is reported as plain Carrier. Example: "46001" gives MCC "460" and MNC
                // "01", so ChinaUnicomGSM. A 6-digit "310260" gives MCC "310" and so
                // OtherCountryNet.
                if (networkOperator.Length >= 5)
                {
                    string sMCC = networkOperator.Substring(0, 3);
                    string sMNC = networkOperator.Substring(3, 2);
                    // Only MCC 460 goes through the MNC table. An MNC missing from the table still
                    // returns ChinaOtherNet, e.g. "46011" with MNC "11".
                    if (sMCC == "460")
                    {
                        // These MNC groups must stay the same as the table in FenbeRioIOS so both
                        // platforms report the same provider type.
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
            // Always 0 here, as in FenbeRioDefault. Of the shown implementations, only FenbeRioIOS
            // reads real memory figures.
            return 0.0f;
        }

        public override float GetUsedMemory()
        {
            return 0.0f;
        }

        public override string GetMAC()
        {
            return FenbeRioCallerAndroid.GetMAC();
        }

        public override string GetIDFA()
        {
            return FenbeRioCallerAndroid.GetIDFA();
        }

        public override string GetUA()
        {
            return FenbeRioCallerAndroid.GetUA();
        }

        public override int GetADSubChannelId()
        {
            return FenbeRioCallerAndroid.GetADSubChannelId();
        }

        public override long GetAvailableDiskSpace()
        {
            return FenbeRioCallerAndroid.GetAvailableDiskSpace();
        }

        public override bool SetSkipBackup(string path)
        {
            // Returns false without touching path. Only FenbeRioIOS passes this request on to
            // native code.
            return false;
        }

        public override void GoToDownloadPage(string url)
        {
            FenbeRioCallerAndroid.GoToDownloadPage(url);
        }

        public override string ComputeSHA1Hash(string srcStr)
        {
            return FenbeRioCallerAndroid.ComputeSHA1Hash(srcStr);
        }

        public override string ComputeSHA1HashByBytes(byte[] stream)
        {
            return FenbeRioCallerAndroid.ComputeSHA1HashByBytes(stream);
        }

        public override string GetPackageFilePath()
        {
            return FenbeRioCallerAndroid.GetPackageFilePath();
        }
    }
}
