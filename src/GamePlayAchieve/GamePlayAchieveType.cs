namespace GamePlayAchieve
{
	public enum AchievePos
	{
		First,
		Second,
		Third,
		/// <summary>
		/// Count equals 3, the number of positions, so it can size per-position arrays.
		/// </summary>
		Count
	}
	public enum GamePlayAchieveType
	{
		/// <summary>
		/// Begin and End bracket the real types, which run from 1 to 7.
		/// </summary>
		Begin,
		OutlandSucceedInTimeAchieve,
		KillMonsterAchieve,
		UseCunstomPropAchieve,
		NotUseCunstomPropAchieve,
		NotInjuredInTimeAchieve,
		ReviveAchieve,
		OneBulletMultiKillingAchieve,
		End
	}
}
