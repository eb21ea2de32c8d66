using GameUpdate;
using UnityEngine;

/// <summary>
/// The client's build settings: version, channel and region, how resource URIs are written, which
/// UI directory and server this build uses, and how it updates. The settings a run may change are
/// fields; the rest are constants of the build.
/// </summary>
public static class ClientDef
{
    /// <summary>The sales channels a build can be made for.</summary>
    public enum EChannelType
    {
        EChannelType_Test,
        EChannelType_NetEase,
        EChannelType_NetEaseMng,
        EChannelType_NetEaseDST,
        EChannelType_360mmk,
        EChannelType_PP,
        EChannelType_Baidu,
        EChannelType_MuMayi_EastRace,
        EChannelType_AliPay,
        EChannelType_UWan,
        EChannelType_HuaweiYiYong,
        EChannelType_XiaoMi,
        EChannelType_Lianxiang,
        EChannelType_Vivo,
        EChannelType_UC,
        EChannelType_JiNanDongMengHuanYu,
        EChannelType_OPPO,
        EChannelType_XunLeiV5,
        EChannelType_OnlinegameV4,
        EChannelType_SougouV5,
        EChannelType_WandouJiaV5,
        EChannelType_ShangHaiYunYing,
        EChannelType_ANZHI,
        EChannelType_LaoZiV5,
        EChannelType_LeGuJiaSongV5,
        EChannelType_LeTVP4,
        EChannelType_ShunWangV5,
        EChannelType_Qutoutiao,
        EChannelType_CaiHongIOS,
        EChannelType_DoNews,
        EChannelType_DoNews2,
        EChannelType_Koobee,
        EChannelType_Koobee2,
        EChannelType_Vanke,
        EChannelType_MomoAppstore,
        EChannelType_MomoAndroid,
        EChannelType_Youku
    }

    /// <summary>The region a build is published in.</summary>
    public enum ChannelRegionCode
    {
        CN,
        Global,
        eTaiWan,
        eSouthKr,
        eEurope,
        // The mainland release (the "official server" the shop's discount texts are written for).
        正式服 = CN
    }

    /// <summary>Weapon groups; a weapon's group id is one of these values.</summary>
    public enum WeaponGroupType
    {
        NumInvalid,
        FirearmAndWeapon,
        Melee,
        Throw
    }

    public const EChannelType ChannelMomoAppstore = EChannelType.EChannelType_MomoAppstore;
    public const EChannelType ChannelMomoAndroid = EChannelType.EChannelType_MomoAndroid;

    /// <summary>The channel and region of this build.</summary>
    public static EChannelType ChannelType = EChannelType.EChannelType_Test;
    public static ChannelRegionCode ChannelRegion = ChannelRegionCode.CN;

    /// <summary>The application's identifier in the stores.</summary>
    public const string BundleIdentifier = "com.example.client";

    /// <summary>The client's version: the platform's version string and the build number.</summary>
    public static readonly ClientVersion ClientVersion = new ClientVersion();

    /// <summary>The platform the update server keeps this client's files for.</summary>
    public static RuntimePlatform ClientPlatform { get { return Application.platform; } }

    /// <summary>Which set of global config addresses the update uses (an index into UpdateConstant's sets).</summary>
    public static GlobalConfigMode GlobalConfigMode = GlobalConfigMode.GlobalConfigMode_4;

    /// <summary>The server picked at start; the version config may name another for this channel.</summary>
    public static int InitServerId = 1;

    /// <summary>Whether the arena runs on the local network.</summary>
    public static bool IsLAN = false;

    private static int mADSubChannelId;

    /// <summary>The advertising sub-channel the platform reports.</summary>
    public static void SetADSubChannelId(int id)
    {
        mADSubChannelId = id;
    }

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
    public const string UIDirName = "cn";
    public const int UIDirCount = 1;

    /// <summary>How the client updates; NONE reads the configs shipped in the package.</summary>
    public static UpdateMode UpdateMode = UpdateMode.NONE;

    /// <summary>Whether the bundles come from the unpacked expansion package.</summary>
    public static bool IsUnlockPachageEnable = false;
}
