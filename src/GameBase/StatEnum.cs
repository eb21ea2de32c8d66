/*
 * Stat enums alias existing values and end with ELimit, which LIMIT_NUM repeats and which equals
 * the count before it: 5 for actions, 2 for gains.
 */
namespace GameBase
{
	public enum StatActionType
	{
		EKillNum,
		EHeadShot,
		ENormalKill,
		EKnifeKill,
		EDie,
		ELimit,
		LIMIT_NUM = ELimit
	}
	public enum StatCostType
	{
		EItem,
		Equip = EItem,
		ELimit,
		LIMIT_NUM = ELimit
	}
	public enum StatGainType
	{
		EScore,
		Wave = EScore,
		Total = EScore,
		EItem,
		ELimit,
		LIMIT_NUM = ELimit
	}
	public enum StatType
	{
		EGameAction,
		EGameGain,
		EndlessScore = EGameGain,
		EGameCost
	}
	public enum ValueCompareType
	{
		/// <summary>
		/// Members run -1, 0 and 1, matching the sign of a comparison result.
		/// </summary>
		LessThan = -1,
		Equal,
		GreaterThan
	}
	public enum WeaponAttachmentType
	{
		Attachment1st,
		Attachment3rd
	}
}
