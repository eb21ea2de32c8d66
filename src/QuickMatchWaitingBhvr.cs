using UISystem;

/// <summary>
/// The widgets of the QuickMatchWaitingPanel window's prefab.
/// </summary>
public class QuickMatchWaitingBhvr : UIBehavior
{
}
