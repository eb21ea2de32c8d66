using UISystem;

/// <summary>
/// The widgets of the WeeklyActData window's prefab.
/// </summary>
public class WeeklyActFBBhvr : UIBehavior
{
    public UIToggle[] DifficultyToggles;
}
