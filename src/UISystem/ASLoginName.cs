namespace UISystem
{
    /// <summary>
    /// The texts that name the channel SDK on the login screen: its login button and an account it
    /// logged in.
    /// </summary>
    public static class ASLoginName
    {
        /// <summary>The label of the channel's login button.</summary>
        public static string GetASLoginName()
        {
            return StaticText.LoadString(StaticText.TextType.ST_SDKLoginName);
        }

        /// <summary>The name shown for the last account that logged in through the channel SDK.</summary>
        public static string GetASAccountName(EAccountSystemType asType)
        {
            return StaticText.LoadString(StaticText.TextType.ST_SDKAccountName);
        }
    }
}
