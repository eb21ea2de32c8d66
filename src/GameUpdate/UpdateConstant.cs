/*
 * Holds the update system's file names, local directory names and size settings, plus one row of
 * remote config URLs per configuration mode. The URL properties read the row at index
 * (int)ClientDef.GlobalConfigMode on every access and pass the chosen entry through OnConfigHost.
 * Because nothing is cached, changing the mode or ConfigHost at run time changes what later reads
 * return. LocalGlobalConfigDir uses the same index into a parallel array of local directory names.
 */
namespace GameUpdate
{
    public class UpdateConstant
    {
        /// <summary>
        /// This field and AdvConfigExceptDir, AdvConfigHash, AdvConfigHashExceptDir, AdvPicsDir and
        /// PicsDir are static fields rather than const, so they can be reassigned at run time. The
        /// const members are compile-time constants, copied into the code that uses them.
        /// </summary>
        public static string AdvConfig = "adv/adv.ini";
        public static string AdvConfigExceptDir = "AdvConfig/";
        public static string AdvConfigHash = "adv/adv.ini.hash";
        public static string AdvConfigHashExceptDir = "AdvConfig/adv.ini.hash";
        public static string AdvPicsDir = "adv/";
        public const string Channel = "Channel";
        public const string CSVPath = "CSV/CSVTables.unity3d";
        public const string GlobalConfigFileName = "globalconfig.xml";
        public const string GlobalFlag = "GFlag";
        public const string GlobalHashFileName = "globalhash.ini";
        /// <summary>
        /// UpdateController.CheckInstall reads this PlayerPrefs key by its literal value, not
        /// through this constant, so renaming the key here also means changing it there.
        /// </summary>
        public const string InstalledFlagKey = "FirstStartGame";
        public const string InstallLogUrl = "";
        /// <summary>
        /// Indexed by the same mode value as _GlobalConfigs, so the two arrays must stay in the
        /// same order, entry for entry.
        /// </summary>
        private static string[] _LocalGlobalConfigs = new string[] { "BelnoraQA", "BelnoraGlobal", "BelnoraWWW", "BelnoraWWW", "BelnoraLocal" };
        /// <summary>
        /// First feeds GlobalConfigURL, Second GlobalHashURL, Third VersionConfigURL, Fourth
        /// VersionHashURL and Fifth AdvWebUrl. With five rows, a mode value outside 0 to 4 makes
        /// every URL property throw IndexOutOfRangeException.
        /// </summary>
        private static Tuple5<string, string, string, string, string>[] _GlobalConfigs = new Tuple5<string, string, string, string, string>[] { new Tuple5<string, string, string, string, string>("http://203.0.113.10/upload/news/1513784417126789017/asset/globalconfig.xml", "http://203.0.113.10/upload/news/1513784417126789017/asset/globalhash.ini", "http://203.0.113.10/upload/news/1513784417126789017/mobile/ios/versionconfig.xml", "http://203.0.113.10/upload/news/1513784417126789017/mobile/ios/versionhash.ini", "http://service.example/house/app/WebService.asmx/GetBackPage"), new Tuple5<string, string, string, string, string>("http://assets.example/upload/news/1513784406483195235/asset/globalconfig.xml", "http://assets.example/upload/news/1513784406483195235/asset/globalhash.ini", "http://assets.example/upload/news/1513784406483195235/mobile/ios/versionconfig.xml", "http://assets.example/upload/news/1513784406483195235/mobile/ios/versionhash.ini", "http://assets.example/house/app/WebService.asmx/GetBackPage"), new Tuple5<string, string, string, string, string>("http://203.0.113.20/upload/news/1513784432866352808/asset/globalconfig.xml", "http://203.0.113.20/upload/news/1513784432866352808/asset/globalhash.ini", "http://203.0.113.20/upload/news/1513784432866352808/mobile/ios/versionconfig.xml", "http://203.0.113.20/upload/news/1513784432866352808/mobile/ios/versionhash.ini", "http://service.example/house/app/WebService.asmx/GetBackPage"), new Tuple5<string, string, string, string, string>("http://203.0.113.30/upload/news/1513784506490291779/asset/globalconfig.xml", "http://203.0.113.30/upload/news/1513784506490291779/asset/globalhash.ini", "http://203.0.113.30/upload/news/1513784506490291779/mobile/ios/versionconfig.xml", "http://203.0.113.30/upload/news/1513784506490291779/mobile/ios/versionhash.ini", "http://service.example/house/app/WebService.asmx/GetBackPage"), new Tuple5<string, string, string, string, string>("http://203.0.113.30/upload/news/1513784188096193069/asset/globalconfig.xml", "http://203.0.113.30/upload/news/1513784188096193069/asset/globalHash.ini", "http://203.0.113.30/upload/news/1513784188096193069/mobile/ios/versionconfig.xml", "http://203.0.113.30/upload/news/1513784188096193069/mobile/ios/versionHash.ini", "http://service.example/house/app/WebService.asmx/GetBackPage") };
        public const string IOSLocalDir = "BelnoRaGameDir";
        /// <summary>
        /// CheckInstall compares this with FenbeRio.FenbeRio.Instance.GetAvailableDiskSpace(). If
        /// less space than this is reported, the install is skipped and the PromptStorage error
        /// callback fires instead.
        /// </summary>
        public const long InstallSize = 204800L;
        public const string ListFileName = "list.ini";
        public const string ListHashFileName = "hash.ini";
        public const string LocalAdv = "AdvConfig";
        public const string LocalAdvConfigName = "adv/adv.ini";
        public const string LocalAdvPicHallName = "adv/adv_hall.png";
        public const string LocalAdvPicLoadName = "adv/adv_load.png";
        public const string LocalDir = "LocalAssetBundles";
        public const string Normal = "Normal";
        public static string PicsDir = "images/";
        public const int RetryNum = 1;
        public const string SelectUpdateFileName = "update.ini";
        public const int TimeOut = 60;
        public const string VCFlag = "VCFlag";
        public const string VersionConfigFileName = "versionconfig.xml";
        public const string VersionHashFileName = "versionhash.ini";

        /// <summary>
        /// The downloaded global and version configs are saved under these names (the files their
        /// hashes check); the version directory file is the update.ini on the server; the package's
        /// asset list sits in StreamingAssets/Asset under StreamAssetHashFileName.
        /// </summary>
        public const string GlobalHashChecksumFileName = GlobalConfigFileName;
        /// <summary>
        /// Each alias is itself a constant expression, so it always holds the same string as the
        /// constant it names.
        /// </summary>
        public const string VersionHashChecksumFileName = VersionConfigFileName;
        public const string VersionDirFileName = SelectUpdateFileName;
        public const string StreamAssetHashFileName = "assetlist.ini";
        public const long ZipPackageSize = 204800L;

        /// <summary>
        /// Where the config URLs below are fetched from: when set (for example
        /// "http://127.0.0.1:9101"), it takes the place of the scheme and host of the configured
        /// URL, so the configs come from that server; unset, the configured URL is used.
        /// </summary>
        public static string ConfigHost = null;

        /// <summary>
        /// Returns url unchanged when ConfigHost is null or empty. Otherwise it keeps only the path
        /// and query of url and appends them to ConfigHost with any trailing slashes trimmed, so a
        /// ConfigHost ending in '/' does not double the slash that PathAndQuery starts with. A url
        /// that System.Uri cannot parse as absolute throws UriFormatException.
        /// </summary>
        private static string OnConfigHost(string url)
        {
            if (string.IsNullOrEmpty(ConfigHost))
            {
                return url;
            }
            System.Uri uri = new System.Uri(url);
            return ConfigHost.TrimEnd('/') + uri.PathAndQuery;
        }

        public static string AdvWebUrl =>
            OnConfigHost(_GlobalConfigs[(int) ClientDef.GlobalConfigMode].Fifth);

        public static string GlobalConfigURL =>
            OnConfigHost(_GlobalConfigs[(int) ClientDef.GlobalConfigMode].First);

        public static string GlobalHashURL =>
            OnConfigHost(_GlobalConfigs[(int) ClientDef.GlobalConfigMode].Second);

        /// <summary>
        /// CheckInstall treats a stored FirstStartGame value equal to this version string as
        /// meaning this version is already installed.
        /// </summary>
        public static string InstalledFlagValue =>
            ClientDef.ClientVersion.VerString;

        /// <summary>
        /// Not passed through OnConfigHost, because this is a local directory name rather than a
        /// URL.
        /// </summary>
        public static string LocalGlobalConfigDir =>
            _LocalGlobalConfigs[(int) ClientDef.GlobalConfigMode];

        public static string VersionConfigURL =>
            OnConfigHost(_GlobalConfigs[(int) ClientDef.GlobalConfigMode].Third);

        public static string VersionHashURL =>
            OnConfigHost(_GlobalConfigs[(int) ClientDef.GlobalConfigMode].Fourth);
    }
}
