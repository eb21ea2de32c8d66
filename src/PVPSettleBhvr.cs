using UISystem;

/// <summary>
/// The widgets of the PvpSettleView window's prefab.
/// </summary>
public class PVPSettleBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnClose
    }
}
