using UISystem;

/// <summary>
/// The widgets of the PvpBeInvitedView window's prefab.
/// </summary>
public class PvpBeInvitedBhvr : UIBehavior
{
}
