using UISystem;

/// <summary>
/// The widgets of the QuickMatchWaitingPanel window's prefab.
/// </summary>
public class QuickMatchWaitingBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnCancel
    }

    /// <summary>The seconds waited so far.</summary>
    public UILabel TimeText;

    /// <summary>The players found so far.</summary>
    public UILabel CountText;
}
