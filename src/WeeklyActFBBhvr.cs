using UISystem;

/// <summary>
/// The widgets of the WeeklyActData window's prefab.
/// </summary>
public class WeeklyActFBBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        /// <summary>A difficulty tab, with its place (Easy, Hard, Elite).</summary>
        OnDifficultyClick,
        OnBegin
    }

    public UIToggle[] DifficultyToggles;

    public UILabel StageName;
    public UILabel RemainCount;
    public UILabel CostEnergy;
}
