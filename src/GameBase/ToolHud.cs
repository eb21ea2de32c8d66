namespace GameBase
{
    /// <summary>
    /// Whether the HUD shows the tool controls: the main character holds a prop item.
    /// </summary>
    public static class ToolHud
    {
        public static bool IsToolUI { get; private set; }

        public static void PickupToolUI(bool isTool)
        {
            IsToolUI = isTool;
        }
    }
}
