// Stand-in for the platform SDK bridge (the channel's native login, bind and logout calls, and the
// expansion-package downloader with its on-screen controls): only the members the game calls. No
// channel account and no expansion package exist here, so a login or bind answers Fail, a logout is
// confirmed at once, and an expansion download reports that nothing was fetched. Compiles with the
// game, whose account types its callbacks carry.
using System;

public static class CommonSDKCaller
{
    public static void Relogin()
    {
        CommonSDKListener.Answer(CommonSDKListener.eventLoginCallback);
    }

    public static void Bind()
    {
        CommonSDKListener.Answer(CommonSDKListener.eventBindCallback);
    }

    public static void Logout()
    {
        if (CommonSDKListener.eventLogoutCallback != null) CommonSDKListener.eventLogoutCallback();
    }

    public static void StartDownloadOBBFiles(string url)
    {
        if (CommonSDKListener.eventSetBelnoRaDownloaderFinish != null) CommonSDKListener.eventSetBelnoRaDownloaderFinish(false);
    }

    // The downloader's pause/resume button and its mobile-data dialog answer (1 go on, 0 stop); with
    // no download running there is nothing to change.
    public static void ClickBelnoRaDownloaderUIButton(int choice = -1)
    {
    }
}

public static class CommonSDKListener
{
    public enum LoginCallbackState { Success, Cancel, Fail }
    public enum BelnoRaDownloaderStatus { Idle, Downloading, Paused, Completed, Failed }
    public enum BelnoRaDownloaderButtonState { Hidden, Pause, Resume }

    public static Action<EAccountSystemType, LoginCallbackState, string, string> eventLoginCallback;
    public static Action<EAccountSystemType, LoginCallbackState, string, string> eventBindCallback;
    public static Action eventLogoutCallback;

    public static Action<bool> eventSetBelnoRaDownloaderFinish;
    public static Action<BelnoRaDownloaderStatus> eventSetGlobalStatus;
    public static Action<bool> eventSetDashboardVisible;
    public static Action<bool> eventSetProgressIndeterminate;
    public static Action<long, long> eventSetProgressValue;
    public static Action<float> eventSetSpeed;
    public static Action<float> eventSetTimeRemaining;
    public static Action<BelnoRaDownloaderButtonState> eventSetButtonState;
    public static Action<bool> eventSetCellularDialogVisible;

    internal static void Answer(Action<EAccountSystemType, LoginCallbackState, string, string> callback)
    {
        if (callback != null) callback(EAccountSystemType.E_AccountSystemType_Self, LoginCallbackState.Fail, string.Empty, string.Empty);
    }
}

// The SDKs' life cycle as the game drives it; the stand-ins above need no setup.
public static class SDKManager
{
    public static void Init() { }
    public static void Unint() { }
    public static void Tick() { }
    public static void ApplicationPause(bool pause) { }
}
