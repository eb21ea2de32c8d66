using UISystem;

/// <summary>
/// The widgets of the SpecialArmorPanel window's prefab.
/// </summary>
public class SpecialArmorBhvr : UIBehavior
{
    public UIButton HelmetAndCuirass;

    /// <summary>The special armour window's Bhvr.</summary>
    public static SpecialArmorBhvr Instance
    {
        get { return Gameplay.BehaviourLocator<Gameplay.SpecialArmorPanel, SpecialArmorBhvr>.GetInstance().GetBhvr(); }
    }

    /// <summary>Whether the window is on screen.</summary>
    public bool IsActive()
    {
        return gameObject.activeInHierarchy;
    }
}
