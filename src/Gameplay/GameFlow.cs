using System;
using System.Collections.Generic;
using CSVData;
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
		private static EventCenter eventCenter = EventCenter.Instance;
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

		private static readonly GameFlow instance = new GameFlow();

		/// <summary>
		/// The one flow: the event hub, the level being played and the arena level are reached
		/// through it.
		/// </summary>
		public static GameFlow GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// The game's one event hub, under each name its callers use.
		/// </summary>
		public static EventCenter GetEventCenter()
		{
			return eventCenter;
		}

		public static EventCenter GetEventSystem() { return eventCenter; }

		public void Register<T>(T func) { eventCenter.Register(func); }
		public void Unregister<T>(T func) { eventCenter.Unregister(func); }
		public void Trigger<T>(params object[] param) { eventCenter.Trigger<T>(param); }

		/// <summary>
		/// The level of the battle being played, or null outside one.
		/// </summary>
		public static SwitchRegistry GetLevelData()
		{
			return switchRegistry;
		}

		public GameBase.MapLogicSwitchCenter GetGameMode()
		{
			return switchRegistry == null ? null : switchRegistry.GetSwitchCenter();
		}

		public GameBase.GamePlay GetGamePlay()
		{
			return switchRegistry == null ? null : switchRegistry.GetGamePlay();
		}

		public GameBase.GamePlay GetCurrentPlay() { return GetGamePlay(); }

		public List<T> GetNetActors<T>() where T : NetActor
		{
			return netGameLevel == null ? new List<T>() : netGameLevel.GetNetActors<T>();
		}

		/// <summary>
		/// The local player's pawn, or null when none is being played.
		/// </summary>
		public static PawnBase GetMyPlayer()
		{
			return PlayerController.TheController == null ? null : PlayerController.TheController.MyPawn;
		}

		/// <summary>
		/// True while a battle (local or arena) is being played.
		/// </summary>
		public static bool IsPlaying()
		{
			return instance.GetGamePlay() != null || netGameLevel != null;
		}

		public static bool IsGaming() { return IsPlaying(); }

		/// <summary>
		/// True once past the login: the hall or a level is loaded (UIManager's Escape opens the
		/// pause there, the quit prompt before).
		/// </summary>
		public static bool IsLobby()
		{
			return LevelLoader.Instance != null && LevelLoader.Instance.LevelLoaded.Type != LevelType.UnKnow && LevelLoader.Instance.LevelLoaded.Type != LevelType.Login;
		}

		/// <summary>
		/// Runs first in every frame. When the play-time interval is enabled, it counts play time
		/// from the first frame and restarts the count each time an interval has passed.
		/// </summary>
		public static void UpdateBegin()
		{
			if (!enabledFlag)
			{
				return;
			}
			DateTime now = DateTime.Now;
			if (lastTime == default(DateTime) || now - lastTime >= interval)
			{
				lastTime = now;
			}
		}

		/// <summary>
		/// Shows the loading screen over the opening scene and loads the login level, whose arrival
		/// opens the login window.
		/// </summary>
		public static void ShowLoadingProgress()
		{
			BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().OpenWindow();
			LevelLoader.Instance.LoadLevel(new LevelInfo(LevelType.Login, SceneConfig.LoginScene));
		}

		/// <summary>
		/// Before a level switch: the login atlas is dropped when the login level is left.
		/// </summary>
		public static void UnloadAtlas()
		{
			if (LevelLoader.Instance.LevelLoaded.Type == LevelType.Login)
			{
				AtlasManager.Instance.UnloadAtlasByType(AtlasManager.AtlasType.Login);
			}
		}

		/// <summary>
		/// Back at the login level, no character is being played any more.
		/// </summary>
		public static void ResetLocalPlayer()
		{
			EndGamePlay();
			GameContext.ClearCharacters();
		}

		/// <summary>
		/// The arena level: made on first use (the arena connection and the arena map share it).
		/// </summary>
		public static NetGameLevel GetNetGameLevel()
		{
			if (netGameLevel == null)
			{
				netGameLevel = new NetGameLevel();
			}
			return netGameLevel;
		}

		/// <summary>
		/// On arriving at the arena map: the players' position points are read from a new manager
		/// for the PvP outland, and its gameplay prefab loads; GamePlayLoader then loads the points
		/// and StartGamePlay joins the arena.
		/// </summary>
		public static void InitVostokPlayer()
		{
			PVPOutlandCSV.PVPOutlandItem outland = PVPOutlandCSV.Instance.GetItem((int)GameContext.GetInstance().GetPvp().OutlandId);
			posPointManager = new NetPosPointManager();
			posPointManager.Init(outland.Mode, outland.GameLogicId, outland.MapId, outland.GamePlayRes);
			NetGame.Main.MapRef = posPointManager;
			GamePlayLoader loader = new GamePlayLoader();
			loader.gamePlayResURL = posPointManager.GamePlayRes;
			ObjCache.StartDownload(new string[] { loader.gamePlayResURL }, loader.LoadGamePlayObject, null, ObjCache.CacheType.WORLD_CACHE, ABContainer.GetABPathType(ResGroup.SCENE), false);
		}

		/// <summary>
		/// Starts the battle described by param (the last one is kept) and reports its start to
		/// the server.
		/// </summary>
		public static void GoToNextBattle(GamePlayInitParam param)
		{
			lastInitParam = initParam;
			initParam = param;
			ChatRequester.ReportOutlandStart(param.OutlandId);
			StartGamePlay();
		}

		/// <summary>
		/// On the arena map (its gameplay loaded), the player joins the arena server with the arena
		/// level. Otherwise builds the level and its gameplay for the current init param; the
		/// gameplay then loads its map.
		/// </summary>
		public static void StartGamePlay()
		{
			if (LevelLoader.Instance.LevelLoaded.Type == LevelType.VostokBigMap)
			{
				GameContext.GetInstance().GetPvp().ConnectArena(GetNetGameLevel());
				return;
			}
			EndGamePlay();
			switchRegistry = new SwitchRegistry();
			if (!GamePlayCreater.CreateGamePlay(switchRegistry, initParam))
			{
				UnityEngine.Debug.LogError("CreateGamePlay failed, outland " + initParam.OutlandId);
			}
		}

		/// <summary>
		/// The battle is won: the gameplay settles as a success.
		/// </summary>
		public static void SucceedBattle()
		{
			GameBase.GamePlay gamePlay = instance.GetGamePlay();
			if (gamePlay != null)
			{
				gamePlay.OutlandSucceed();
			}
		}

		/// <summary>
		/// Ends the battle and goes back to the hall level.
		/// </summary>
		public static void ReturnToHall()
		{
			EndGamePlay();
			LevelLoader.Instance.LoadLevel(new LevelInfo(LevelType.Hall, SceneConfig.HallScene));
		}

		/// <summary>
		/// After a battle's statistics are sent, the player's whole info is asked for again, so
		/// the hall shows what the battle earned.
		/// </summary>
		public static void CollectPlayerProperty()
		{
			ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.E_PlayerInfoTag_Limit, 0);
		}

		/// <summary>
		/// Leaves the game for the login screen: the session and the characters' data are dropped,
		/// the windows forget the player, and the login level is loaded (its arrival opens the login
		/// window).
		/// </summary>
		public static void GameQuit()
		{
			SessionManager.GetInstance().OnlyCleanData();
			UIManager.ClearDataForLogin();
			ShowLoadingProgress();
		}

		static void EndGamePlay()
		{
			if (NetMessageManager.Instance != null)
			{
				NetMessageManager.Instance.Exit();
			}
			netGameLevel = null;
			if (switchRegistry != null)
			{
				foreach (Actor actor in new List<Actor>(switchRegistry.GetActorList().Values))
				{
					actor.Destroy();
				}
				switchRegistry = null;
			}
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
