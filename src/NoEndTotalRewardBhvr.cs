using UISystem;

/// <summary>
/// The widgets of the NoEndTotalReward window's prefab.
/// </summary>
public class NoEndTotalRewardBhvr : UIBehavior
{
}
