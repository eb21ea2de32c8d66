/*
 * Shared game-rule enums for camps, fire and game modes, mode and round states, weapon limits,
 * poses, command states, respawning and statistics; most are byte-backed.
 */
namespace ShareCode.AC
{
	public enum Camp : byte
	{
		PlayerCamp00,
		PlayerCamp01,
		NpcCamp00,
		NpcCamp01,
		NpcCamp02
	}
	public enum GameFireMode : byte
	{
		Free,
		Manu,
		Auto
	}
	public enum GameLogicMode
	{
		None,
		Singles,
		TeamRevie,
		Virus,
		Bomb,
		Mecha,
		Pistol,
		SnippingRifle,
		Grenade,
		Knife
	}
	public enum GameMode : byte
	{
		TeamRevive,
		PersonRevive,
		Singles,
		/// <summary>
		/// Single aliases Singles, so both equal 2.
		/// </summary>
		Single = Singles
	}
	public enum GamePlayModeState : byte
	{
		Invalid,
		Prepairing,
		Battling,
		Finishing
	}
	public enum GamePlayRoundState : byte
	{
		Invalid,
		Prepairing,
		Battling,
		Idling
	}
	public enum GameWeaponLimit : byte
	{
		Free,
		Knife,
		Grenade,
		SnipingRifle,
		Pistol
	}
	public enum PawnPoseState : byte
	{
		Stand,
		Walk,
		Jump,
		Crouch,
		/// <summary>
		/// Max is 4, the number of poses declared before it.
		/// </summary>
		Max
	}
	public enum PlayerCmdState : byte
	{
		Controlling,
		Observing
	}
	public enum RespawnPosType
	{
		RandomPoint,
		Here
	}
	public enum RespawnReason
	{
		JoinGame,
		NewGame,
		Killed
	}
	public enum StatisticType : byte
	{
		KillCount,
		DeadCount,
		RespawnCount,
		HeadShotCount,
		MultiKillCount,
		ItemCostCount,
		GameFeats,
		RankExp,
		DanPoints,
		/// <summary>
		/// Limit is 9, the count of statistics declared before it.
		/// </summary>
		Limit
	}
}
