/*
 * Static helpers that reach the local player-command instance. The pawn getters return null when
 * no NetPlayerCmd instance is registered, instead of throwing.
 */
using NetGame.Player;

namespace NetGame
{
	public class NetShortcut
	{
		public static NetPlayerCmd GetPlayerCmd()
		{
			return NetPlayerCmd.Instance;
		}

		public static NetPlayerPawnBase GetMainChar()
		{
			NetPlayerCmd netPlayerCmd = NetShortcut.GetPlayerCmd();
			if (netPlayerCmd == null)
			{
				return null;
			}
			return netPlayerCmd.ControlledTarget;
		}

		public static NetPlayerPawnBase GetObservedTarget()
		{
			NetPlayerCmd netPlayerCmd = NetShortcut.GetPlayerCmd();
			if (netPlayerCmd == null)
			{
				return null;
			}
			return netPlayerCmd.ObservedTarget;
		}
	}
}
