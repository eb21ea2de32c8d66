using UISystem;

/// <summary>
/// The widgets of the PKRankKey window's prefab.
/// </summary>
public class PKRankBhvr : UIBehavior
{
}
