/// <summary>
/// Mouse buttons as fire-mode indices: button 0 fires a weapon's main mode.
/// </summary>
public static class MouseKey
{
    public const int MOUSE_KEY_BUTTON0 = 0;
}
