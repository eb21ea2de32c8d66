using UnityEngine;

/// <summary>
/// Checks of the Android device that the login needs.
/// </summary>
public class AndroidHelper
{
    /// <summary>
    /// The phone-state permission the channel SDK login reads the device with.
    /// </summary>
    public static class CheckPhonePermission
    {
        /// <summary>Android's PackageManager.PERMISSION_GRANTED.</summary>
        private const int PermissionGranted = 0;

        /// <summary>
        /// Whether the app may read the phone state; only Android asks for it.
        /// </summary>
        public static bool CheckPhone()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return true;
            }
            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            return activity.Call<int>("checkSelfPermission", "android.permission.READ_PHONE_STATE") == PermissionGranted;
        }
    }
}
