/*
 * Readiness callbacks for body shape, player animation and skin.
 */
using UnityEngine;
namespace NetGame.PlayerApp
{
	public delegate void OnBodyShapeReady(AnimEventHandler handler);
	public delegate void OnPlayerAnimReady(PlayerAnim palyerAnim);
	public delegate void OnSkinReady();
}
