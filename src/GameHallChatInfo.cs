using UnityEngine;

/// <summary>
/// One chat line of the game hall: the sender and the text.
/// </summary>
[System.Serializable]
public class GameHallChatInfo
{
    public GameObject RootObj;
    public UILabel SenderName;
    public UILabel Text;
}
