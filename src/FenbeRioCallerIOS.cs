/*
 * Gives iOS the same static methods as the Android bridge, but nearly every method returns a fixed
 * empty, zero, false or no-op result. Only GetADSubChannelId does real work, reading an ad
 * sub-channel number from a text file in the streaming assets folder.
 */
using System;
using System.IO;
using UnityEngine;

public class FenbeRioCallerIOS
{
    public static void Init()
    {
        InitUA();
    }
    public static string GetVersion()
    {
        return string.Empty;
    }

    public static string GetBuild()
    {
        return string.Empty;
    }

    public static string GetGLRenderer()
    {
        return string.Empty;
    }

    public static string GetGLVersion()
    {
        return string.Empty;
    }

    public static string GetCellularProvider()
    {
        return string.Empty;
    }
    

    public static float GetAvailableMemory()
    {
        return 0f;
    }

    public static float GetUsedMemory()
    {
        return 0f;
    }

    public static string GetMAC()
    {
        return string.Empty;
    }

    public static string GetIDFA()
    {
        return string.Empty;
    }

    public static void InitUA()
    {
    }
    public static string GetUA()
    {
        return string.Empty;
    }
    
    public static int GetADSubChannelId()
    {
        try
        {
            // Trimming strips spaces and line breaks around the number, so " 42\n" reaches
            // CastUtil.ParseInt as "42"; -1 is passed as its second argument.
            var filePath = Path.Combine(Application.streamingAssetsPath, "iosAdChannel.txt");
            if (File.Exists(filePath))
            {
                string adChannelId = File.ReadAllText(filePath);
                adChannelId = adChannelId.Trim();
                return CastUtil.ParseInt(adChannelId, -1);
            }
        }
        catch (Exception e)
        {
            // ignored
        }

        // A missing file or any exception while reading ends here, giving -1, the same value the
        // Android bridge returns off Android.
        return -1;
    }

    public static long GetAvailableDiskSpace()
    {
        long space = 0;
        return space;
    }

    public static bool SetSkipBackup(string path)
    {
	    return false;
    }
    
    public static void GoToDownloadPage(string url)
    {
    }

    public static string ComputeSHA1Hash(string text)
    {
        return string.Empty;
    }

    public static string ComputeSHA1HashByBytes(byte[] stream)
    {
        return string.Empty;
    }
}
