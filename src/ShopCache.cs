using Gameplay;

/// <summary>
/// The shop purchase counts of the character now playing.
/// </summary>
public static class ShopCache
{
    public static BizShopManage Instance()
    {
        return GameContext.GetInstance().GetBizShopManage();
    }
}
