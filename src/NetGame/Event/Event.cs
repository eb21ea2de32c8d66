/*
 * Void delegates for the networked main character: alive and dead signals, destruction with the
 * player pawn, and weapon bring-up, creation, destruction and sequence change events, each of
 * which passes the NetWeapon.
 */
using NetGame.GamePlay;
using NetGame.Player;
using NetGame.Weapon;
using UnityEngine;
namespace NetGame.Event
{
	public delegate void OnNetMainCharALive();
	public delegate void OnNetMainCharBringUpWeapon(NetWeapon weapon);
	public delegate void OnNetMainCharDead();
	public delegate void OnNetMainCharDestroy(NetPlayerPawnBase player);
	public delegate void OnNetMainCharWeaponCreate(NetWeapon weapon);
	public delegate void OnNetMainCharWeaponDestroy(NetWeapon weapon);
	public delegate void OnNetMainCharWeaponSequenceChange(NetWeapon weapon);
}
