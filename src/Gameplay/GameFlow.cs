using System;
using GameBase;
using NetGame;
using NetGame.GamePlay;
using ResManage;
using ResKit;
using UISystem;
using UnityEngine;

namespace Gameplay
{
	public sealed partial class GameFlow : ObClassBase
	{
		private static EventCenter eventCenter = new EventCenter();
		private static SwitchRegistry switchRegistry;
		private static NetGameLevel netGameLevel;
		private static NetPosPointManager posPointManager;
		private static GamePlayInitParam initParam;
		private static GamePlayInitParam lastInitParam;
		private static bool enabledFlag;
		private static DateTime lastTime;
		private static TimeSpan interval;

		/// <summary>
		/// A zero constant disables the flag. The interval is built from hours, minutes and
		/// seconds, so constants 1, 30 and 0 give 1:30:00.
		/// </summary>
		static GameFlow()
		{
			GameFlow.enabledFlag = (ConstantTable.GetInt(57506) != 0);
			GameFlow.interval = new TimeSpan(ConstantTable.GetInt(57510), ConstantTable.GetInt(57514), ConstantTable.GetInt(57518));
		}

		private sealed class GamePlayLoader
		{
			internal string gamePlayResURL;
			public GamePlayLoader()
			{
			}

			/// <summary>
			/// Position points load and gameplay starts even when the cached prefab is missing. In
			/// that case only an error is logged.
			/// </summary>
			internal void LoadGamePlayObject()
			{
				bool flag = ObjCache.GetObj(this.gamePlayResURL) != null;
				if (flag)
				{
					UnityEngine.Object.Instantiate(ObjCache.GetObj(this.gamePlayResURL));
				}
				else
				{
					UnityEngine.Debug.LogError(StringTable.GetString(128057));
				}
				GameFlow.posPointManager.Load();
				GameFlow.StartGamePlay();
				return;
			}
		}
	}
}
