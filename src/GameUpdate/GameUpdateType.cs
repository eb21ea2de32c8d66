namespace GameUpdate
{
	/// <summary>
	/// ELimit equals 16, the number of download kinds before it.
	/// </summary>
	public enum EDownloadType
	{
		EGlobalConfig,
		EGlobalHash,
		EVersionConfig,
		EVersionHash,
		ESelectUpdateFile,
		EDynListHash,
		EDynListFile,
		EStaticListHash,
		EStaticListFile,
		EFiles,
		E_DownloadType_AndroidAdvConfig,
		E_DownloadType_AndroidAdvHash,
		EAdvPicHall,
		EAdvPicLoading,
		EAdvPicFromLocal,
		EAdvPicFromWeb,
		ELimit,

		/// <summary>
		/// The names the update code uses besides these. UpdateLogic's file lists are the Global
		/// and Version lists; the global and version configs (EGlobalList, EVersionList) follow,
		/// then the package's asset list (kept as the local global list) and its assets, the
		/// advert files, and the files the downloader fetches. EMax counts them all.
		/// </summary>
		SELECT_UPDATE_FILE = ESelectUpdateFile,
		GLOBAL_FILE_LIST = EGlobalConfig,
		GLOBAL_HASH = EGlobalHash,
		VERSION_FILE_LIST = EVersionConfig,
		VERSION_HASH = EVersionHash,
		UPDATE_FILE = EFiles,
		EGlobalList = 17,
		EVersionList = 18,
		EVersionDir = 19,
		EStreamAssetHash = 20,
		EStreamAsset = 21,
		E_DownloadType_AndroidAdvVersion = 22,
		E_DownloadType_WindowsAdvVersion = 23,
		E_DownloadType_WindowsAdvHash = 24,
		E_DownloadType_WindowsAdvConfig = 25,
		E_DownloadType_Adv = 26,
		E_DownloadType_AdvHash = 27,
		E_DownloadType_APK = 28,
		E_DownloadType_Hash = 29,
		E_DownloadType_Normal = 30,
		EDownloadType_Img = 31,
		EDownloadType_ImgUrl = 32,
		EDownloadType_Res = 33,
		EDownloadType_InfantRes = 34,
		EDownloadType_OSSImg = 35,
		EDownloadType_OSSImgUrl = 36,
		EDownloadType_OSSJson = 37,
		EDownloadType_OSSText = 38,
		EDownloadType_OSSRes = 39,
		EMax = 40
	}
	public enum EProcessType
	{
		ECopy,
		EDownload,
		ECheck,
		ELimit,

		/// <summary>
		/// Other names: PHOTOCOPY downloads the update (UpdateLogic copies the server's files
		/// down), DETECT checks; an immediate request is sent as given, without the
		/// cache-busting seed, and an async one goes through the queued downloader.
		/// </summary>
		PHOTOCOPY = EDownload,
		DETECT = ECheck,
		EProcessType_Immediately = 4,
		E_ProcessType_Async = 5
	}
	public enum GlobalConfigMode
	{
		/// <summary>
		/// Each member's value equals its numeric suffix, from 0 to 20.
		/// </summary>
		GlobalConfigMode_0,
		GlobalConfigMode_1,
		GlobalConfigMode_2,
		GlobalConfigMode_3,
		GlobalConfigMode_4,
		GlobalConfigMode_5,
		GlobalConfigMode_6,
		GlobalConfigMode_7,
		GlobalConfigMode_8,
		GlobalConfigMode_9,
		GlobalConfigMode_10,
		GlobalConfigMode_11,
		GlobalConfigMode_12,
		GlobalConfigMode_13,
		GlobalConfigMode_14,
		GlobalConfigMode_15,
		GlobalConfigMode_16,
		GlobalConfigMode_17,
		GlobalConfigMode_18,
		GlobalConfigMode_19,
		GlobalConfigMode_20
	}
	public enum UpdateMode
	{
		/// <summary>
		/// Values are set explicitly, so adding a member cannot shift the others. NONE reads the
		/// package's configs and bundles; the hot-update modes read updated bundles from the
		/// persistent folder (HOTUPDATE_CORE_BAGS all but the Core group). SELF and CYCLE name
		/// the same modes by how UpdateLogic checks them.
		/// </summary>
		NONE,
		INHOTUPDATE_CORE_BAGS = 1,
		HOTUPDATE_FULL = 2,
		HOTUPDATE_CORE_BAGS = 3,
		NOT_HOTUPDATE = NONE,
		SELF = HOTUPDATE_FULL,
		CYCLE = HOTUPDATE_CORE_BAGS
	}
	public enum UpdateType
	{
		E_UpdateType_Must,
		E_UpdateType_Option
	}
}
