/*
 * AchievePos runs from First 0 to Count 3, and the real achievement types lie between Invalid 0
 * and End 8.
 */
namespace GamePlayAchieve
{
	public enum AchievePos
	{
		First,
		POS_FIRST = First,
		Second,
		Third,
		Count,
		POS_FINAL = Count
	}
	public enum GamePlayAchieveType
	{
		Begin,
		Invalid = Begin,
		OutlandSucceedInTimeAchieve,
		KillMonsterAchieve,
		UseCunstomPropAchieve,
		NotUseCunstomPropAchieve,
		NotInjuredInTimeAchieve,
		ReviveAchieve,
		OneBulletMultiKillingAchieve,
		End,
		EndEnum = End
	}
}
