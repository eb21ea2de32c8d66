namespace GameIAP
{
    /// <summary>
    /// CNY is 0, so an unset currency field reads as CNY.
    /// </summary>
    public enum CurrencyType
    {
        CNY,
        USD,
    }

    public enum CheckResroreType
    {
        FirstEnterHall,
        OpenIAPWin,
    }

}
