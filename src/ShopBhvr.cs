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

    /// <summary>The shop tab an item comes from (ShopPanel.SelectedIndex): the one selling mercenary cards.</summary>
    public enum Source
    {
        Fragment = Define.EquipMercenaryCardType,
    }

    /// <summary>The enhance tab's sub-tab (ShopPanel.CurrentGiftBagType, EJumpShop): the mercenaries'.</summary>
    public enum Category
    {
        ItemMercenary = EJumpShop.EJump_ShopMercenary,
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
