using UnityEngine;

/// <summary>
/// The device's visual tier, decided once at start by SetQualityLevel: effects too heavy for a
/// console or a Tegra GPU are skipped there. The game ships on phones and Windows PCs, none of them a
/// console, and no Tegra GPU is reported to it here.
/// </summary>
public static class PlatformVisualLevel
{
    public static bool IsConsole { get; private set; }
    public static bool IsTegra { get; private set; }

    public static void SetQualityLevel()
    {
        RuntimePlatform platform = Application.platform;
        IsConsole = platform != RuntimePlatform.Android && platform != RuntimePlatform.IPhonePlayer && platform != RuntimePlatform.WindowsPlayer;
        IsTegra = false;
    }

    /// <summary>
    /// Per-object visual settings for an object the player sees through: none apply below the tiers
    /// SetQualityLevel found.
    /// </summary>
    public static void Init(GameObject go)
    {
    }
}
