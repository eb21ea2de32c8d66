/// <summary>
/// Six shop kinds, implicitly numbered zero to five in order.
/// </summary>
public enum EShopType
{
	E_ShopType_CenterShop,						//商城
	E_ShopType_PackShopNormal,					//常规礼包
	E_ShopType_PackShopLimitedTime,				//限时礼包
	E_ShopType_DailyShopNormal,
	E_ShopType_DailyShopPK,
	E_ShopType_DailyShopChallenge,
}
