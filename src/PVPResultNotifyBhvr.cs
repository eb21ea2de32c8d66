using UISystem;

/// <summary>
/// The widgets of the PvpResultNotifyView window's prefab.
/// </summary>
public class PVPResultNotifyBhvr : UIBehavior
{
}
