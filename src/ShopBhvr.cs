using UISystem;

/// <summary>
/// The widgets of the ShopPanel window's prefab.
/// </summary>
public class ShopBhvr : UIBehavior
{
    /// <summary>The window's buttons: a tab's toggle (the int is its ShopPanel.CheckType).</summary>
    public enum GroupKey
    {
        OnTabClick,
    }

    /// <summary>The shop tab an item comes from (ShopPanel.SelectedIndex).</summary>
    public enum Source
    {
        Fragment,
    }

    /// <summary>The gift bag kind (ShopPanel.CurrentGiftBagType).</summary>
    public enum Category
    {
        ItemMercenary,
    }

    public UIToggle[] ChoosePanleToggle;
    public UIToggle[] toggleGiftBag;
    public UIToggle[] BizShopToggle;
    public UIScrollView WeapScrollView;
    public UIScrollView MercScrollView;
    public UIGrid WeapGrid;
    public UIGrid MercGrid;
    public UIGrid PropGrid;
    public NormalList WeapNormalList;
    public NormalList MercNormalList;
    public EndlessList gitfBagList;
}
