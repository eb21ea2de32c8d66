/*
 * Bridges Unity C# calls to a Java class on Android through one shared AndroidJavaObject,
 * forwarding device, build, graphics, network, advertising and hashing queries to Java methods of
 * matching names. Init must run first on Android, since it creates that object and calls
 * setContext on it; every other method uses the stored instance. On any other platform each method
 * skips the bridge and returns a fixed default.
 */
using UnityEngine;

public class FenbeRioCallerAndroid
{
    /// <summary>
    /// Set only by Init, and only on Android; every other Android branch reads it without a null
    /// check.
    /// </summary>
    static AndroidJavaObject mCallerObj;

    public static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Creates the Java object by class name, then calls setContext with no arguments
            // before any getter uses it.
            mCallerObj = new AndroidJavaObject("com.dordator.fenberio.FenbeRio");
            mCallerObj.Call("setContext");
        }
    }

    public static string GetVersion()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Call<string> invokes the Java method by name and converts its result to a C# string.
            return mCallerObj.Call<string>("getVersion");
        }

        return string.Empty;
    }

    public static string GetBuild()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getBuild");
        }

        return string.Empty;
    }

    public static string GetGLRenderer()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getGLRenderer");
        }

        return string.Empty;
    }

    public static string GetGLVersion()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getGLVersion");
        }

        return string.Empty;
    }

    public static string GetCellularProvider()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getCellularProvider");
        }

        return string.Empty;
    }

    public static string GetMAC()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getMAC");
        }

        return string.Empty;
    }

    public static string GetIDFA()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getIDFA");
        }

        return string.Empty;
    }

    public static string GetUA()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getUserAgentString");
        }

        return string.Empty;
    }

    public static int GetADSubChannelId()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<int>("getADSubChannelId");
        }

        // -1 is also what the iOS bridge returns when it cannot read a sub-channel.
        return -1;
    }

    public static long GetAvailableDiskSpace()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Java long maps to C# long, so the disk-space value passes through without narrowing.
            return mCallerObj.Call<long>("getAvailableDiskSpace");
        }

        return 0;
    }

    public static void GoToDownloadPage(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mCallerObj.Call("goToDownloadPage", url);
        }
    }

    public static string ComputeSHA1Hash(string srcStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("computeSHA1Hash", srcStr);
        }

        return string.Empty;
    }

    public static string ComputeSHA1HashByBytes(byte[] srcBytes)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The byte array goes to Java as the single argument; the hash's text form is decided
            // on the Java side.
            return mCallerObj.Call<string>("computeSHA1HashByBytes", srcBytes);
        }

        return string.Empty;
    }

    public static string GetPackageFilePath()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return mCallerObj.Call<string>("getPackageFilePath");
        }

        return string.Empty;
    }
}
