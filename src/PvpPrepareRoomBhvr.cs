using UISystem;

/// <summary>
/// The widgets of the PvpPrepareRoomView window's prefab.
/// </summary>
public class PvpPrepareRoomBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnClose,
        OnBegin,
        OnInvite
    }

    /// <summary>The room's play mode.</summary>
    public UILabel PlayModeName;

    /// <summary>The names of each side's members, one a line, a ready one marked.</summary>
    public UILabel LeftMembers;
    public UILabel RightMembers;
}
