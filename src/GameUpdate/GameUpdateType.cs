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
		EAdvConfig,
		EAdvConfigHash,
		EAdvPicHall,
		EAdvPicLoading,
		EAdvPicFromLocal,
		EAdvPicFromWeb,
		ELimit
	}
	public enum EProcessType
	{
		ECopy,
		EDownload,
		ECheck,
		ELimit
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
		EAlwaysUpdate,
		EUpdateIfExist
	}
}
