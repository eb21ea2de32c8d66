/*
 * Window locator for WelcomeBhvr that exposes one public ShowSelected flag.
 */
using UISystem;

namespace Gameplay
{
	public sealed class WelcomeWindow : BehaviourLocator<WelcomeWindow, WelcomeBhvr>
	{
		public bool ShowSelected;
	}
}
