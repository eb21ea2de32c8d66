using UISystem;

/// <summary>
/// The widgets of the PvpResultNotifyView window's prefab.
/// </summary>
public class PVPResultNotifyBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnClose
    }

    /// <summary>The round's result for the main player: success, fail or draw.</summary>
    public UILabel ResultText;
}
