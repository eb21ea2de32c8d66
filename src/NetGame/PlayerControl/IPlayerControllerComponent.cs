/*
 * A delegate type that takes no arguments and returns a NetPlayerPawnBase.
 */
using NetGame.Player;
namespace NetGame.PlayerControl
{
	public delegate NetPlayerPawnBase GetPlayerFunc();
}
