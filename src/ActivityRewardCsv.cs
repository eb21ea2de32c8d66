/// <summary>
/// The achievement reward boxes under the name their callers use: Instance, RewardData and
/// GetRewardList are those of AchieveRewardCsv.
/// </summary>
public class ActivityRewardCsv : AchieveRewardCsv
{
}
