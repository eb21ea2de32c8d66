/*
 * Login channel and rank list enums for the UI. Values follow declaration order, so inserting a
 * member renumbers every later one.
 */
namespace UISystem
{
	/// <summary>
	/// There is one member per login channel. DevTest is 0, the default.
	/// </summary>
	public enum LoginActionGroup
	{
		DevTest,
		OnlyKuaiyong,
		OnlyWeiPhone,
		PPCommonSDK,
		Xiaomi,
		UC,
		OnlyBaidu91IOS,
		BaiduCommonSDK,
		OnlyTongBuTui,
		OnlyiTools,
		HJYV5,
		OnlyHaiMa,
		OnlyALY,
		Lenovo,
		OnlyMomoIOSAppstore,
		OnlyMomoAndroid,
		OnlyTenctenAndroid,
		OnlyBuBuGao,
		Huawei,
		OPPO,
		Only4399,
		Anzhi,
		OnlyMeizu,
		QihooCommonSDK,
		OnlyJinLi,
		OnlyCoolPad,
		OnlyYouku,
		OnlyMZW,
		OnlyNaver,
		OnlyBaoFeng,
		CommonSDK1st,
		MumayiCommonSDK,
		AlipayCommonSDK,
		UWanCommonSDK,
		Vivo,
		JinanUnion,
		XunleiCommonSDK,
		OnlineGameV4,
		SougouV5,
		ShangHaiYunYing,
		LeguJiasongV5,
		LaoziV5,
		ShunWangV5,
		CaihongIOS,
		LetvP4,
		ChinaDonews2,
		ChinaDonews,
		Koobee2,
		Koobee,
		VankeWallet,
		/// <summary>
		/// This is the last channel; members run from 0 to 50, giving 51 channels in all.
		/// </summary>
		Qutoutiao
	}
	/// <summary>
	/// Three rank lists, friend, world and fighter, valued 0 to 2.
	/// </summary>
	public enum NoEndRankType
	{
		FriendRank,
		WorldRank,
		Fighter
	}
}
