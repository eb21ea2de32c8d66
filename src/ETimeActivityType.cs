/// <summary>
/// Values follow declaration order, and Login is 0, which is the default value.
/// </summary>
public enum ETimeActivityType
{
	E_TimeActType_Login, // 登录奖励活动
	E_TimeActType_PK, // PK得积分大作战
}
