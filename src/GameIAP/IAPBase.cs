namespace GameIAP
{
    /// <summary>
    /// CurrencyTypeCNY is 0, so an unset currency field reads as CNY.
    /// </summary>
    public enum CurrencyType
    {
        CurrencyTypeCNY,
        CurrencyTypeUSD,
    }

    public enum CheckResroreType
    {
        FirstEnterHall,
        OpenIAPWin,
    }

}
