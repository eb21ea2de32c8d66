using GameUpdate;

/// <summary>
/// The client's build settings: how resource URIs are written, which UI directory this build
/// uses, and how it updates.
/// </summary>
public static class ClientDef
{
    /// <summary>URI schemes: "b:dir/name.unity3d/Asset" is an asset in a bundle (a patch bundle
    /// uses "patch:"), "res:path" a Resources asset, "file:path" a file.</summary>
    public const string resURIHead = "b";
    public const string patchURIHead = "patch";
    public const string resRes = "res";
    public const string fileRes = "file";

    /// <summary>The extension that ends a bundle's path in a URI.</summary>
    public const string abL = ".unity3d";

    /// <summary>The UI directory of this build (its fonts, atlases and UI scenes) and how many
    /// directories there are.</summary>
    public const string UIDirName = "CN";
    public const int UIDirCount = 1;

    /// <summary>How the client updates; NONE reads the configs shipped in the package.</summary>
    public static UpdateMode UpdateMode = UpdateMode.NONE;

    /// <summary>Whether the bundles come from the unpacked expansion package.</summary>
    public static bool IsUnlockPachageEnable = false;
}
