using System.Collections.Generic;
namespace Gameplay
{
	/// <summary>
	/// Keeps level actors by integer key and owns a switch center built with this registry.
	/// </summary>
	public sealed class SwitchRegistry : ObClassBase
	{
		public SwitchRegistry()
		{
			// The switch center receives this instance, so it exists as soon as the registry does.
			switchCenter = new GameBase.MapLogicSwitchCenter(this);
		}

		private Dictionary<int, GameBase.Actor> actorMap = new Dictionary<int, GameBase.Actor>();
		/// <summary>
		/// Static, so this id list is shared by every registry instance.
		/// </summary>
		private static List<int> idList = new List<int>();
		private GameBase.MapLogicSwitchCenter switchCenter;
		private int counter;
		private GameBase.GamePlay gamePlay;
		private int id;
		private bool isResetting = false;

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public bool IsResetting
		{
			get { return isResetting; }
			set { isResetting = value; }
		}
	}
}
