using UISystem;

namespace Gameplay
{
	public sealed class WeaponBtnWindow : BehaviourLocator<WeaponBtnWindow, WeaponBtnBhvr>
	{
		/// <summary>
		/// Which controller the buttons serve; stays Invalid until one is chosen.
		/// </summary>
		private enum State
		{
			Invalid = -1,
			MainChar,
			VehicleOprator,
			Count
		}

		public delegate void Callback();

		private WeaponBtnWindow.State state = WeaponBtnWindow.State.Invalid;

		private bool isShown;

		private UIPanel panel;

		private WeaponBtnWindow.Callback callback;

		/// <summary>The window's Bhvr.</summary>
		public WeaponBtnBhvr GetRoot()
		{
		    return GetBhvr();
		}

		/// <summary>Sets what runs when an aim starts from the weapon button.</summary>
		public void AddAimActionStartListener(Callback callback)
		{
		    this.callback = callback;
		}
	}
}
