using UISystem;

/// <summary>
/// The widgets of the NoEndTotalReward window's prefab.
/// </summary>
public class NoEndTotalRewardBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnConfirm
    }

    /// <summary>One NoEndTotalRewardItem row per finished round.</summary>
    public EndlessList RewardList;
    public UILabel RewardCount;
}
