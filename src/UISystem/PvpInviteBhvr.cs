namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpInviteView window's prefab.
    /// </summary>
    public class PvpInviteBhvr : UIBehavior
    {
    }
}
