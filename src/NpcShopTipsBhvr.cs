using UISystem;

/// <summary>
/// The widgets of the NpcShopTips window's prefab.
/// </summary>
public class NpcShopTipsBhvr : UIBehavior
{
}
