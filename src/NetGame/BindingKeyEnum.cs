namespace NetGame
{
    /// <summary>
    /// The fire keys: BK_LEFT is the left (primary) button, BK_RIGHT the right one.
    /// </summary>
    public enum BindingKeyEnum
    {
        BK_LEFT,
        BK_RIGHT
    }
}
