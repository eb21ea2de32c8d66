namespace Gameplay
{
    /// <summary>
    /// Names of the messages the windows send to widgets with SendMessage.
    /// </summary>
    public static class Message
    {
        /// <summary>A click, as NGUI's camera sends it to the clicked widget.</summary>
        public const string BTN_CLICK = "OnClick";
    }
}
