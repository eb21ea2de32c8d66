using UISystem;

/// <summary>
/// The widgets of the NpcShopTips window's prefab.
/// </summary>
public class NpcShopTipsBhvr : UIBehavior
{
    /// <summary>The window's buttons: confirm the purchase, close.</summary>
    public enum GroupKey
    {
        OnBuy,
        OnHide,
    }

    public UISprite ItemIcon;
    public UILabel ItemName;
    public UILabel BuyCount;
    public UILabel Price;
    public UISprite CoinIcon;
    public UILabel CoinName;
}
