/*
 * Declares the void delegate types for local-game events, each fixing the arguments its handlers
 * receive. They cover achievements, targets, AI spawning and destruction, main-character weapons,
 * states and props, map and atlas loading, and login or binding steps.
 */
using GamePlayAchieve;
using GameAI;
using GameBase;
using UnityEngine;
namespace LocalGame.Event
{
	public delegate void OnAchieveFinish(AchievePos pos);
	public delegate void OnBindRequest();
	public delegate void OnBindSucceed();
	public delegate void OnBonusHorseKilled();
	public delegate void OnCameraAnimFinish(int group, bool isFinish);
	/// <summary>
	/// curCnt and the finish flag arrive in the same call, so a handler sees both together.
	/// </summary>
	public delegate void OnCarriageFuelCountChange(int curCnt, bool finish);
	public delegate void OnDestroyAI(AIPawn ai);
	public delegate void OnEnterExitVehicle(bool enter);
	public delegate void OnEscortTargetSucceed(float npcBloodPercent);
	public delegate void OnFinishTask(uint taskId);
	public delegate void OnGainFightPoint(int num);
	public delegate void OnGainPower(bool buy, int num);
	public delegate void OnGainWeapon(int level, int star);
	public delegate void OnGamePlayCreated();
	public delegate void OnGamePlayMapLoadFinish(string mapName);
	public delegate void OnKillBossTargetStart(int bossId);
	/// <summary>
	/// Carries a whole hit in one call: the attacker kind and pawn, the sufferer, damage, the
	/// killing flag, direction, hit box, weapon unique id, penetration count and a long bullet id.
	/// </summary>
	public delegate void OnKilling(AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int damage, bool killing, Vector3 dir, HitBoxPos hitPos, int weaponUniqueId, int penetrateTimes, long bulletGUID);
	/// <summary>
	/// The loading and loaded atlas handlers take the same pair of sprite and atlas icon name.
	/// </summary>
	public delegate void OnLoadedAtlas(UISprite sprite, string atlasIcon);
	public delegate void OnLoadingAtlas(UISprite sprite, string atlasIcon);
	public delegate void OnLoadingProgressChanage(LoadingProgressType type, float progress);
	public delegate void OnMainCharAddGameCoin(int gameCoin);
	public delegate void OnMainCharAddHp();
	public delegate void OnMainCharBeginRage();
	/// <summary>
	/// Two bring-up events identify the weapon by item unique id, while OnMainCharBringUpWeaponObj
	/// passes the Weapon object itself.
	/// </summary>
	public delegate void OnMainCharBringUpWeapon(int itemUniqueId);
	public delegate void OnMainCharBringUpWeaponFinish(int itemUniqueId);
	public delegate void OnMainCharBringUpWeaponObj(GameBase.Weapon weapon);
	public delegate void OnMainCharChangedWeapon(int newWeaponUniqueId);
	public delegate void OnMainCharEndRage();
	public delegate void OnMainCharEnterState(PawnState.EPawnState pawnState);
	public delegate void OnMainCharLeaveState(PawnState.EPawnState pawnState);
	public delegate void OnMainCharStartFire(int newWeaponUniqueId);
	public delegate void OnMainCharUseProp(int itemUniqueId);
	public delegate void OnMapLoadBegin(LevelInfo levelInfo);
	public delegate void OnMapLoadFinish(LevelInfo levelInfo);
	public delegate void OnMonsterEnterDefenceZone();
	public delegate void OnObstacleRepaired(Destroyable destroyable);
	public delegate void OnOutlandFinish(int outlandId, bool succeed);
	public delegate void OnPawnDestroy(Pawn pawn);
	public delegate void OnPlayerLoadDBDataFinish(uint cid);
	public delegate void OnPlayerLoadFinish(uint cid);
	public delegate void OnQuitToLogin();
	public delegate void OnScopeBulletHit();
	public delegate void OnShowUserCenter();
	public delegate void OnSpawnAI(AIPawn ai);
	public delegate void OnSystemSettingChanged();
	public delegate void OnWeaponDestroyed(int weaponUniqueId);
	/// <summary>
	/// Groups the outland id, a uint weapon type, a long bullet id and an int num into one call.
	/// </summary>
	public delegate void OneShotKillMul(int outlandId, uint weaponType, long bulletId, int num);
}
