namespace UI
{
    /// <summary>
    /// Values of UIBehavior.WindowGroup. A window in the SceneElement group (the field's default)
    /// is part of the scene's HUD and closes no other window when it opens; windows of any other
    /// group close the open windows of their own group.
    /// </summary>
    public static class WindowGroup
    {
        public const int SceneElement = 0;
    }
}
