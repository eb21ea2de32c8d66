using UISystem;

/// <summary>
/// The widgets of the PvpBeInvitedView window's prefab.
/// </summary>
public class PvpBeInvitedBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnAccept,
        OnRefuse
    }

    /// <summary>Who invites.</summary>
    public UILabel InviterName;
}
