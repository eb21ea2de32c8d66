// Stand-in for the partner platform's share SDKs (the Android and the App Store builds): only the
// members the game calls. The partner app is not here, so sharing is not allowed and every share is
// answered as failed through the listener.
using System;

public static class MomoAnCaller
{
    public enum MomoShareType { NewsFeed, MessageBoard, ToSelectFriend }

    public static void SetGameServer(string url) { }

    public static void Share(MomoShareType type, string summ, string content, string imagePath)
    {
        if (MomoAnListener.eventShareCallBack != null) MomoAnListener.eventShareCallBack(MomoAnListener.ShareCallBackState.Fail);
    }

    public static void ShareToFriendWithId(string playerId, string summ, string content)
    {
        Share(MomoShareType.ToSelectFriend, summ, content, null);
    }

    public static bool IsAllowShare() { return false; }
}

public static class MomoAnListener
{
    public enum ShareCallBackState { Success, Cancel, Fail }

    public static Action<ShareCallBackState> eventShareCallBack;
}

public static class MomoAppstoreSDKCaller
{
    public enum EShareAccessType { NewsFeed, MessageBoard, ToSelectFriend }

    public static void SetServerZone(int id) { }

    public static void Share(string content, string summ, string imagePath, string bundleId, int accessType)
    {
        if (MomoAppstoreSDKListener.eventShareResult != null) MomoAppstoreSDKListener.eventShareResult(MomoAppstoreSDKListener.EShareResult.Failed);
    }

    public static void ShareToPlayer(string content, string summ, string playerId, string bundleId)
    {
        Share(content, summ, null, bundleId, (int)EShareAccessType.ToSelectFriend);
    }

    public static bool IsCanShare() { return false; }
}

public static class MomoAppstoreSDKListener
{
    public enum EShareResult { Succeed, Cancelled, Failed }

    public static Action<EShareResult> eventShareResult;
}

// The partner video platform's SDK toolbar (a floating menu the game hides while a battle is played);
// nothing is drawn here.
public static class YoukuSDKCaller
{
    public static void HideToolbar() { }
    public static void ShowToolbar() { }
}
