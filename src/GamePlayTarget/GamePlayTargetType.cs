/*
 * Target kinds run from 1 to 12 between Begin 0 and End 13, while KillBossSameTime 14 and
 * KillBossLimitTime 15 lie past End and Count.
 */
namespace GamePlayTarget
{
	public enum GamePlayTargetType
	{
		NullTarget,
		Null = NullTarget,
		NONE = NullTarget,
		Begin = 0,
		SurvivalTarget = 1,
		KillTarget,
		CarriageTarget,
		CarriageFuelTarget,
		BattleTarget,
		FindTarget,
		DefenceTarget,
		EscortTarget,
		GotoTarget,
		LimitTimeKillTarget,
		KillBossTarget,
		PerformanceTarget,
		End,
		Count = End,
		KillBossSameTime,
		KillBossLimitTime
	}
}
