using UISystem;

/// <summary>
/// The widgets of the PvpPrepareRoomView window's prefab.
/// </summary>
public class PvpPrepareRoomBhvr : UIBehavior
{
}
