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

    /// <summary>The main player's camp (PVPSettleVictoryItem rows) and the other camp (PVPSettleFailItem rows), a player a row.</summary>
    public EndlessList LeftList;
    public EndlessList RightList;

    /// <summary>Whether the main player's camp won, lost or drew.</summary>
    public UILabel ResultText;

    /// <summary>The experience the match gave.</summary>
    public UILabel ExpText;
}
