using System.Collections.Generic;
using UnityEngine;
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
		private int lastObjectID;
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

		/// <summary>
		/// Spawns an actor: a new game object (or a copy of template, or of the prefab its class
		/// names in a static prefabName) at the given place with a
		/// component of the given type, kept across level loads, registered under a new ObjectID,
		/// then initialized. A spawn never fails, so noCollisionFail changes nothing here.
		/// </summary>
		public GameBase.Actor AddActor(System.Type type, GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail, Object template = null)
		{
			GameObject go;
			for (System.Type declaring = type; template == null && declaring != null; declaring = declaring.BaseType)
			{
				System.Reflection.FieldInfo field = declaring.GetField("prefabName", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
				if (field != null)
				{
					template = Resources.Load((string)field.GetValue(null));
					break;
				}
			}
			if (template != null)
			{
				go = Object.Instantiate(template, position, rotation) as GameObject;
			}
			else
			{
				go = new GameObject();
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			GameBase.Actor actor = go.AddComponent(type) as GameBase.Actor;
			actor.Owner = owner;
			actor.GameLevel = this;
			actor.ObjectID = ++lastObjectID;
			go.name = string.Format("actor({1}){0}", type.Name, actor.ObjectID);
			Object.DontDestroyOnLoad(go);
			actorMap.Add(actor.ObjectID, actor);
			actor.Initialize();
			return actor;
		}

		public T Spawn<T>(GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) where T : GameBase.Actor
		{
			return (T)AddActor(typeof(T), owner, position, rotation, noCollisionFail, template);
		}

		public T Spawn<T>(Vector3 position, Quaternion rotation, bool noCollisionFail) where T : GameBase.Actor { return Spawn<T>(null, position, rotation, noCollisionFail); }
		public T SpawnActor<T>(GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) where T : GameBase.Actor { return Spawn<T>(owner, position, rotation, noCollisionFail, template); }
		public GameBase.Actor CreateActor(System.Type type, GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) { return AddActor(type, owner, position, rotation, noCollisionFail, template); }
		public T CreateActor<T>(GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) where T : GameBase.Actor { return Spawn<T>(owner, position, rotation, noCollisionFail, template); }
		public T InstantiateActor<T>(GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) where T : GameBase.Actor { return Spawn<T>(owner, position, rotation, noCollisionFail, template); }
		public T Instantiate<T>(GameBase.Actor owner, Vector3 position, Quaternion rotation, bool noCollisionFail = false, Object template = null) where T : GameBase.Actor { return Spawn<T>(owner, position, rotation, noCollisionFail, template); }

		/// <summary>
		/// Copies a prefab at the given place and adds a plain (non-actor) component of the given type.
		/// </summary>
		public Component SpawnComponent(System.Type type, Object prefab, Vector3 position, Quaternion rotation)
		{
			GameObject go = Object.Instantiate(prefab, position, rotation) as GameObject;
			return go.AddComponent(type);
		}

		/// <summary>
		/// Called by Actor.Destroy.
		/// </summary>
		public void RemoveActor(GameBase.Actor actor)
		{
			actorMap.Remove(actor.ObjectID);
		}

		/// <summary>
		/// The live actors of type T, in spawn order.
		/// </summary>
		public List<T> GetActors<T>() where T : GameBase.Actor
		{
			List<T> list = new List<T>();
			foreach (GameBase.Actor actor in actorMap.Values)
			{
				if (actor is T)
				{
					list.Add((T)actor);
				}
			}
			return list;
		}

		public List<T> GetActorList<T>() where T : GameBase.Actor { return GetActors<T>(); }
		public List<T> GetPawns<T>() where T : GameBase.Actor { return GetActors<T>(); }
		public List<T> GetEntities<T>() where T : GameBase.Actor { return GetActors<T>(); }
		public List<T> AllObjects<T>() where T : GameBase.Actor { return GetActors<T>(); }
		public List<T> FindObjectsOfType<T>() where T : GameBase.Actor { return GetActors<T>(); }

		/// <summary>
		/// The pawns of type T that are not dead.
		/// </summary>
		public List<T> GetPawnsAlive<T>() where T : GameBase.PawnBase
		{
			return GetActors<T>().FindAll(pawn => !pawn.Dead);
		}

		/// <summary>
		/// Every live actor by ObjectID.
		/// </summary>
		public Dictionary<int, GameBase.Actor> GetActorList()
		{
			return actorMap;
		}

		/// <summary>
		/// The pawn of the player with this character id, or null.
		/// </summary>
		public GameBase.Pawn GetPawn(uint cid)
		{
			return GetActors<GameBase.Pawn>().Find(pawn => pawn.UseProperty.Cid == cid);
		}

		/// <summary>
		/// The controller of the player with this character id, or null.
		/// </summary>
		public GameBase.PlayerController GetController(uint cid)
		{
			return GetActors<GameBase.PlayerController>().Find(controller => controller.Cid == cid);
		}

		/// <summary>
		/// The weapons on the level made from the item type itemTypeId.
		/// </summary>
		public List<GameBase.Weapon> GetWeaponsByItemType(uint itemTypeId)
		{
			return GetActors<GameBase.Weapon>().FindAll(weapon => weapon.ItemWeapon != null && (uint)weapon.ItemWeapon.ItemTypeId == itemTypeId);
		}

		public void SetGamePlay(GameBase.GamePlay gamePlay)
		{
			this.gamePlay = gamePlay;
		}

		public GameBase.GamePlay GetGamePlay()
		{
			return gamePlay;
		}

		/// <summary>
		/// The level's logic hosts (timers, counters, spawn points, zones, events).
		/// </summary>
		public GameBase.MapLogicSwitchCenter GetSwitchCenter()
		{
			return switchCenter;
		}

		public GameBase.MapLogicSwitchCenter GetLevel() { return GetSwitchCenter(); }
		public GameBase.MapLogicSwitchCenter GetCurLevel() { return GetSwitchCenter(); }
		public GameBase.MapLogicSwitchCenter GetObj() { return GetSwitchCenter(); }
		public GameBase.MapLogicSwitchCenter Get() { return GetSwitchCenter(); }
		public GameBase.KillingHost KillingHost { get { return GetSwitchCenter().KillingHost; } }
		public GameBase.NpcSpawnPointHost NpcSpawnPointHost { get { return GetSwitchCenter().NpcSpawnPointHost; } }
		public GameBase.MapLogicSwitchCenter GameWorld { get { return GetSwitchCenter(); } }

		/// <summary>
		/// Number of live monsters: raised when a monster is initialized, lowered when it is destroyed.
		/// </summary>
		public int MonsterCount
		{
			get { return counter; }
			set { counter = value; }
		}

		/// <summary>
		/// Clears the level before another map is loaded into it: every NPC is torn down at once (no
		/// death effects while IsResetting) and the monster count starts again from zero.
		/// </summary>
		public void ResetLevel()
		{
			isResetting = true;
			foreach (GameAI.AIPawn pawn in GetActors<GameAI.AIPawn>())
			{
				pawn.Destroy();
			}
			counter = 0;
			isResetting = false;
		}
	}
}
