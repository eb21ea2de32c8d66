using UnityEngine;
using UISystem;

/// <summary>
/// 商店横条数据。
/// </summary>
public class DayShopWinData
{
    /// <summary>
    /// One shop row: the item type and its price in a given coin type.
    /// </summary>
    public uint ItemTypeId;
    public ECoinFamily CoinType;
    public int CoinCount;
}

namespace Gameplay
{
    public sealed class DayShopPanel : BehaviourLocator<DayShopPanel, UISystem.DayShopBhvr>
    {

        /// <summary>
        /// Selects which shop list the panel shows.
        /// </summary>
        public enum WinType
        {
            WeaponShop,
            DailyRefresh
        }

		/// <summary>
		/// 商店打开方式。
		/// </summary>
        public enum ShowType
        {
            NoEndShop,
            PVPShop
        }

        /// <summary>
        /// Defaults to the weapon shop opened in NoEndShop mode.
        /// </summary>
        WinType winType = WinType.WeaponShop;
        ShowType showType = ShowType.NoEndShop;
    }
}
