/// <summary>
/// URIs of the fixed resource bundles.
/// </summary>
public static class AssetPath
{
    /// <summary>The atlas container every UI directory starts with; {0} is the UI directory.</summary>
    public const string BaseUIRoot = "b:ui/{0}/baseui.unity3d/BaseUIRoot";

    /// <summary>The list of UI sound clips.</summary>
    public const string AudioList = "b:audio/audiolist.unity3d/AudioList";
}
