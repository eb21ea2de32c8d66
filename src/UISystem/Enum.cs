namespace UISystem
{
	/// <summary>
	/// There is one member per login channel. OnlySelf is 0, the default.
	/// </summary>
	public enum LoginActionGroup
	{
		OnlySelf,
		OnlyKuaiyong,
		OnlyWeiPhone,
		OnlyPP,
		OnlyXiaomi,
		OnlyUC,
		OnlyBaidu91IOS,
		OnlyBaiduDuoku,
		OnlyTongBuTui,
		OnlyiTools,
		OnlyWanDouJia,
		OnlyHaiMa,
		OnlyALY,
		OnlyLenovo,
		OnlyMomoIOSAppstore,
		OnlyMomoAndroid,
		OnlyTenctenAndroid,
		OnlyBuBuGao,
		OnlyHuaWei,
		OnlyOppo,
		Only4399,
		OnlyAnZhi,
		OnlyMeizu,
		Only360,
		OnlyJinLi,
		OnlyCoolPad,
		OnlyYouku,
		OnlyMZW,
		OnlyNaver,
		OnlyBaoFeng,
		OnlyCommonSDK
	}
	public enum NoEndRankType
	{
		FriendRank,
		WorldRank
	}
}
