using UnityEngine;
using GameBase;
using GameAI;

/// <summary>
/// Common shortcut operations for all uses.
/// </summary>
public class Shortcut
{
	/// <summary>
	/// Get main player character.
	/// </summary>
	public static PlayerPawnBase GetMainChar()
	{
		// Returns null when no controller exists yet instead of failing.
		if (PlayerController.TheController == null)
			return null;
		return PlayerController.TheController.MainPawn;
	}
	/// <summary>
	/// 得到1号雇佣兵
	/// </summary>
	public static AIMercenary GetPlayerMercenary01()
	{
		// Index 0 of Mercenarys; throws if that entry does not exist, and likewise for indexes 1
		// and 2 below.
		return AIMercenary.Mercenarys[0];
	}
	/// <summary>
	/// 得到2号雇佣兵
	/// </summary>
	public static AIMercenary GetPlayerMercenary02()
	{
	    return AIMercenary.Mercenarys[1];
	}
	/// <summary>
	/// 得到3号雇佣兵
	/// </summary>
	public static AIMercenary GetPlayerMercenary03()
	{
	    return AIMercenary.Mercenarys[2];
	}
	/// <summary>
	/// Get the player controller instance.
	/// </summary>
	public static PlayerController GetPlayerController()
	{
		// May be null; callers must check.
		return PlayerController.TheController;
	}
	/// <summary>
	/// Get main viewer.
	/// </summary>
	public static PawnBase GetViewTarget()
	{
		// Null when no controller exists; otherwise the viewer, which may differ from the main
		// pawn.
		if (PlayerController.TheController == null)
			return null;
		return PlayerController.TheController.Viewer;
	}
}
