/*
 * Keeps the client's registry of networked actors by id, spawns them from prefabs, sends incoming
 * remote calls to methods on them, and applies replicated state. ReplicateNetActor stores a full
 * snapshot per actor or patches the stored one with a diff, then SerializeNetActor passes the
 * stored bytes to the actor's owner or proxy reader. During that read an actor can record the ids
 * of other actors in a shared SerializeState. The level keeps a reverse map from each depended-on
 * id to its dependents and re-reads them whenever that actor replicates. An actor is marked
 * data-ready only after a read that records no dependencies, and Tick runs only data-ready actors.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


namespace NetGame
{
	public class NetGameLevel
	{

		public GamePlay.NetGamePlay GamePlay { get; set; }

		/* 共享Stream */
		private Util.RPCStreamMaker mSharedStreamMaker;
		public Util.RPCStreamMaker SharedStreamMaker
		{
			get { return mSharedStreamMaker; }
		}

		/* [actorId --> NetActor] */
		private Dictionary<uint, NetActor> mNetActors = new Dictionary<uint, NetActor>();

		/// <summary>
		/// Holds the latest replicated bytes per actor id; an actor with no entry here has nothing
		/// to read and is marked ready at once.
		/// </summary>
		private Dictionary<uint, ReplicateData> mNetActorRepDataDic = new Dictionary<uint, ReplicateData>();
		/// <summary>
		/// Keyed by a depended-on actor id; each list holds the actors whose last read recorded
		/// that dependency, so replicating the key re-reads them.
		/// </summary>
		private Dictionary<uint, List<uint>> mDependedActorDic=new Dictionary<uint, List<uint>>();
		/// <summary>
		/// Reused for every read and cleared first, so it only reflects the actor currently being
		/// read.
		/// </summary>
		private SerializeState mSerializeState=new SerializeState();
		/// <summary>
		/// Collects emptied keys, which are removed after the loop because mDependedActorDic cannot
		/// change while it is being enumerated.
		/// </summary>
		private List<uint> mToRemoveKeyList=new List<uint>(); 

		public Dictionary<uint, NetActor> NetActors
		{
			get { return mNetActors; }
		}

		public NetGameLevel()
		{
			// Every user of SharedStreamMaker writes into this one 1024-byte buffer.
			mSharedStreamMaker = new Util.RPCStreamMaker(new byte[1024], 0, 1024);
		}

		public void Reset()
		{
			DestroyAllActors();
		}

		public void Tick()
		{
			foreach (var netActor in mNetActors.Values)
			{
				// Actors still waiting for replicated data, or for actors they depend on, are
				// skipped.
				if (netActor.IsNetDataReady)
				{
					netActor.Tick();
				}
			}
		}

		private string GetPrefabName(Type type)
		{
			// The loop climbs the hierarchy itself because a Public|Static lookup without
			// FlattenHierarchy does not see static fields declared on base classes; the nearest
			// declaration wins.
			while (type != null)
			{
				var field = type.GetField("sPrefabName", BindingFlags.Static | BindingFlags.Public);
				if (field != null)
				{
					return (string)field.GetValue(null);
				}
				type = type.BaseType;
			}
			return string.Empty;
		}

		public NetActor SpawnNetActor(Type type, UInt32 actorId, uint ownerId, Vector3 position, Quaternion rotation)
		{
			GameObject go = null;
			//加载对象，构建NetActor
			string prefabName = GetPrefabName(type);
			// Types with no prefab name get a bare GameObject at the given position and rotation.
			if (string.IsNullOrEmpty(prefabName))
			{
				go = new GameObject();
				go.transform.position = position;
                go.transform.rotation = rotation;
            }
			else
			{
				var prefabPath = "Prefabs/net/" + prefabName;
				var prefab = Resources.Load(prefabPath);
				// A missing resource aborts the spawn with null, and nothing is registered.
				if (prefab == null)
				{
					Debug.LogError("加载对象" + prefabPath);
					return null;
				}

				go = GameObject.Instantiate(prefab, position, rotation) as GameObject;
			} 

			var net_actor = go.AddComponent(type) as NetActor;
			// If type does not derive from NetActor, the cast gives null and the spawn returns
			// null.
			if (net_actor == null)
			{
				return null;
			}
			net_actor.ActorId = actorId;
			// Owner id 0 means no owner; an owner id that is not registered yet also gives null.
			net_actor.Owner = ownerId == 0 ? null : GetNetActor(ownerId);
			net_actor.GameLevel = this;
			// The id goes in the parentheses: actor 7 is named "net_actor(7)" followed by the
			// actor's ToString text.
			go.name = string.Format("net_actor({1}){0}", net_actor.ToString(), actorId);
			GameObject.DontDestroyOnLoad(go);
			// On a duplicate id the existing entry is kept and an error is logged, but the new
			// actor is still initialized and returned.
			if (!mNetActors.ContainsKey(net_actor.ActorId))
			{
				mNetActors.Add(net_actor.ActorId, net_actor);
			}
			else
			{
				Debug.LogError("NetActors中已经存在该actorId" + actorId);
			}

			// Initialize runs before static data transfer begins.
			net_actor.Initialize();
			net_actor.BeginTranserStaticData();
			return net_actor;
		}

		public NetActor GetNetActor(UInt32 actorId)
		{
			NetActor actor;
			if (mNetActors.TryGetValue(actorId, out actor))
			{
				return actor;
			}
			return null;
		}

		public List<T> GetNetActors<T>() where T : NetActor
		{
			// A new list is built on each call; it includes subclasses of T, in dictionary order.
			List<T> list = new List<T>();
			foreach (var pair in mNetActors)
			{
				if (pair.Value is T)
				{
					list.Add((T)pair.Value);
				}
			}
			return list;
		}

		public void DestroyNetActor(UInt32 actorId)
		{
			NetActor actor = null;;

			if (mNetActors.TryGetValue(actorId, out actor))
			{
				// The id is also removed as a key and from every dependents list, so no later
				// replication re-reads it.
				actor.Destroy();
				mNetActors.Remove(actorId);
				mNetActorRepDataDic.Remove(actorId);
				mDependedActorDic.Remove(actorId);
				foreach(var actorList in mDependedActorDic.Values)
				{
										if(actorList.IndexOf(actorId)!=-1)
										{
											actorList.Remove(actorId);
										}
				}
			}
			else
			{
				Debug.LogError("DestroyNetActor 找不到actorId");
			}
		}

		private void DestroyAllActors()
		{
			// Destroy runs on each actor while mNetActors is being enumerated, and then all three
			// maps are emptied together.
			foreach (var actor in mNetActors.Values)
			{
				actor.Destroy();
			}
			mNetActors.Clear();
			mNetActorRepDataDic.Clear();
			mDependedActorDic.Clear();
		}

		public void ReceivePRCPacket(byte[] data, int offset, int length)
		{
			Util.RPCStreamParser serializer = new Util.RPCStreamParser(data, offset, length);

			ushort sender;
			// Header: a ushort sender followed by 14 bytes that are skipped; only sender 3 is
			// handled, and anything else is dropped without a log.
			serializer.Out(out sender);
			serializer.Pop(14);

			if (sender == 3)
			{
				UInt32 actorId;
				byte propCount;
				ushort funcId;
				// Call header: target actor id, a byte read into propCount, and the function id
				// that names the method.
				var p = serializer.Out(out actorId).Out(out propCount).Out(out funcId);

				NetActor actor = GetNetActor(actorId);
				if (actor == null)
				{
					Debug.LogError("找不到actorId=" + actorId + " funcId=" + funcId);
					return;
				}

				var protocol = (PRCFuncProtocol)funcId;
				// Only ids strictly between __Default and __SummonUnitNotice are accepted; both
				// bounds themselves are rejected.
				if (protocol <= PRCFuncProtocol.__Default || protocol >= PRCFuncProtocol.__SummonUnitNotice)
				{
					Debug.LogError("找不到指定协议，可能是协议传递数据错误");
					return;
				}

				// The accelerated path runs first, and reflection is skipped when it handles the
				// call.
				if (RPCAccelerater.FastCall(protocol, actor, serializer))
				{
					return;
				}

				var func_name = protocol.ToString();
				MethodInfo func = actor.GetType().GetMethod(func_name, NetMessageManager.FUNC_BINDING_FLAG);
				if (func == null)
				{
					Debug.LogError("找不到函数" + func_name);
					return;
				}

				var param_list = new List<object>();
				// Arguments are read in parameter declaration order, each by its declared type, so
				// the sender must write them in that same order.
				foreach (var param_info in func.GetParameters())
				{
					object param_value = null;
					serializer.Out(param_info.ParameterType, out param_value);
					param_list.Add(param_value);
				}

				try
				{
					// Exceptions thrown inside the method arrive wrapped by reflection and are
					// only logged; the return value is discarded.
					var rst = func.Invoke(actor, param_list.ToArray());
				}
				catch (Exception e)
				{
					Debug.LogError(e + "Transfer to Method failure!" + "actorId=" + actorId + " funcId=" + funcId);
				}
			}
		}

		public void ReplicateNetActor(UInt32 actorId, Util.StreamParser sp)
		{
            byte flagBits;
            // One flag byte carries both the owner bit and the replication kind.
            var p=sp.Out(out flagBits);
            var isOwner = Util.BlockDiffer.IsOwner(flagBits);
            var repFlag = Util.BlockDiffer.ParseFlag(flagBits);
		   // All_Clear drops the stored data; the actor is still read below, finds no data there
		   // and is marked ready.
		   if(repFlag==Util.BlockDiffer.Flag.All_Clear)
		   {
					   if(mNetActorRepDataDic.ContainsKey(actorId))
					   {
						    mNetActorRepDataDic.Remove(actorId);
                             Debug.LogError("repFlag==Util.BlockDiffer.Flag.All_Clear" + actorId);
                        }
			}
		    else if((repFlag) == Util.BlockDiffer.Flag.New)
		    {
				// New carries a one-byte length, so its snapshot is at most 255 bytes; Large uses
				// a ushort length, up to 65535.
				byte totalLen;
				var p2 = sp.Out(out totalLen);
				byte[] bits = new byte[totalLen];
				var p3 = sp.Out(bits, totalLen);
				// A snapshot for an actor that already has data replaces it through UpdateData,
				// which keeps IsDependOthers.
				if (mNetActorRepDataDic.ContainsKey(actorId))
			    {
				   mNetActorRepDataDic[actorId].UpdateData(isOwner, bits);
                   Debug.LogError("mNetActorRepDataDic.ContainsKey" + actorId);
                }
                else
                {
                    mNetActorRepDataDic.Add(actorId, new ReplicateData(isOwner, bits));
                }
            }
			else if(repFlag==Util.BlockDiffer.Flag.Large)
		    {
				ushort totalLen;
				var p2 = sp.Out(out totalLen);
				byte[] bits = new byte[totalLen];
				var p3 = sp.Out(bits, totalLen);
				if (mNetActorRepDataDic.ContainsKey(actorId))
			    {
				   mNetActorRepDataDic[actorId].UpdateData(isOwner, bits);
                   Debug.LogError("mNetActorRepDataDic.ContainsKey" + actorId);
                }
                else
                {
                    mNetActorRepDataDic.Add(actorId, new ReplicateData(isOwner, bits));
                }
             }
                else if (repFlag == Util.BlockDiffer.Flag.Increment || repFlag == Util.BlockDiffer.Flag.Increment_NoClear)
            {
                // A diff needs an earlier snapshot to patch; without one the packet is dropped.
                if (!mNetActorRepDataDic.ContainsKey(actorId))
                {
                    Debug.LogError("if (!_repDataDic.ContainsKey(actorId))一定是发生了错误" + actorId);
                    return;
                }
                ReplicateData repData = mNetActorRepDataDic[actorId];
                // The diff patches repData.Data in place, so nothing needs to be stored back.
                Util.BlockDiffer.ApplyDiffData(repData.Data, sp, repFlag);
            }
            else
            {
                Debug.LogError("发生了错误" + actorId);
                return;
            }

            SerializeNetActor(actorId);
            if (mDependedActorDic.ContainsKey(actorId))
            {
                // Copied to an array because re-reading a dependent can remove it from this list
                // or drop the list's key.
                var array = mDependedActorDic[actorId].ToArray();
                for (var i = 0; i < array.Length; ++i)
                {
                    var dependedActorId = array[i];
                    SerializeNetActor(dependedActorId);
                }
            }
        }

        private void SerializeNetActor(UInt32 actorId)
        {
            if (mNetActors.ContainsKey(actorId))
            {
                NetActor actor = mNetActors[actorId];
                if (mNetActorRepDataDic.ContainsKey(actorId))
                {
                    // Cleared so that only dependencies recorded during this read count;
                    // AddDependedActorId enters each one as false.
                    mSerializeState.ClearState();
                    ReplicateData repData = mNetActorRepDataDic[actorId];
                    // IsOwner from the last snapshot picks the owner or proxy reader; both read
                    // the whole stored array from offset 0.
                    if (repData.IsOwner)
                    {
                        actor.OnSerializeOwner(new Util.RPCStreamParser(repData.Data, 0, repData.Data.Length), mSerializeState);
                    }
                    else
                    {
                        actor.OnSerializeProxy(new Util.RPCStreamParser(repData.Data, 0, repData.Data.Length), mSerializeState);
                    }

                    mToRemoveKeyList.Clear();
                    if (mSerializeState.IsHaveDependedNetActor)
                    {
                        // For each known key: if this read still depends on it, make sure this
                        // actor is in its list and mark the key as present; otherwise remove the
                        // actor and schedule the key for removal once its list is empty.
                        foreach (var pair in mDependedActorDic)
                        {
                            if (mSerializeState.IsDependedActorId(pair.Key)) //依赖还存在
                            {
                                if (pair.Value.IndexOf(actorId) == -1)
                                {
                                    pair.Value.Add(actorId);
                                }
                                mSerializeState.DependedActorStateDic[pair.Key] = true;
                            }
                            else if (pair.Value.Remove(actorId))
                            {
                                if (pair.Value.Count == 0)
                                {
                                    if(mToRemoveKeyList.IndexOf(pair.Key)==-1)
                                    {
                                       mToRemoveKeyList.Add(pair.Key);
                                    }
                                }
                            }
                        }
                        // Entries still false have no key yet; for example, actor 5 depending on 9
                        // for the first time creates mDependedActorDic[9] = [5].
                        foreach (var pair in mSerializeState.DependedActorStateDic)
                        {
                            if (!pair.Value) //需要新增的
                            {
                                mDependedActorDic.Add(pair.Key, new List<uint> {actorId});
                            }
                        }
                        // An actor that recorded dependencies is not marked ready; it becomes
                        // ready on a later read that records none, such as one triggered when 9
                        // replicates.
                        repData.IsDependOthers = true;
                    }
                    else
                    {
                        // Old entries are searched only if the previous read had dependencies; in
                        // the example, 5 leaves 9's list, the list empties and key 9 is dropped.
                        if (repData.IsDependOthers)
                        {
                            foreach (var pair in mDependedActorDic)
                            {
                                if (pair.Value.Remove(actorId))
                                {
                                    if (pair.Value.Count == 0)
                                    {
                                      if(mToRemoveKeyList.IndexOf(pair.Key)==-1)
                                      {
                                       mToRemoveKeyList.Add(pair.Key);
                                      }
                                    }
                                }
                            }
                            repData.IsDependOthers = false;
                        }

                        if (!actor.IsNetDataReady)
                        {
                            actor.SetNetDataReady();
                        }
                    }

                    if (mToRemoveKeyList.Count > 0)
                    {
                        foreach (var key in mToRemoveKeyList)
                        {
                            mDependedActorDic.Remove(key);
                        }
                        mToRemoveKeyList.Clear();
                    }
                }
                else
                {
                    // With no stored data there is nothing to read, so the actor counts as ready
                    // at once.
                    if (!actor.IsNetDataReady)
                    {
                        actor.SetNetDataReady();
                    }
                }
            }
            else
            {
                Debug.LogError("nActor未找到" + actorId);
            }
        }

        /* 生成对象 */
        public UnityEngine.Component SpawnClientObject(Type type, UnityEngine.Object prefabObject, Vector3 position, Quaternion rotation)
        {
            // Client objects get the component but are never registered in NetActors.
            var prefab = GameObject.Instantiate(prefabObject, position, rotation) as GameObject;
            prefab.name = "clientobject(" + type.ToString() + ") ";
            return prefab.AddComponent(type);
        }
	}

	public class ReplicateData
	{
		public ReplicateData(bool isOwner, byte[] data)
		{
			IsOwner = isOwner;
			Data = data;
			IsDependOthers = false;
		}
        
		public bool IsOwner { get; private set; }//是否数据发送者
		public byte[] Data { get; private set; }//数据
		public bool IsDependOthers { get; set; }//是否依赖其他Actor
        /// <summary>
        /// Replaces the owner flag and the data but leaves IsDependOthers alone; SerializeNetActor
        /// updates it on the next read.
        /// </summary>
        public void UpdateData(bool isOnwer,byte[] data)
        {
            IsOwner= isOnwer;
            Data = data;
        }
	}

	public class SerializeState
	{
		/// <summary>
		/// False means the id has no key in the level's dependency map yet; true means it already
		/// has one.
		/// </summary>
		private Dictionary<UInt32, bool> mDependedActorStateDic=new Dictionary<uint, bool>();
		public Dictionary<UInt32, bool> DependedActorStateDic
		{
			get{ return mDependedActorStateDic; }
		}
		public bool IsHaveDependedNetActor
		{
			get{ return mDependedActorStateDic.Count>0; }
		}

		public void ClearState()
		{
			mDependedActorStateDic.Clear();
		}

		public void AddDependedActorId(UInt32 actorId)
		{
			if (!mDependedActorStateDic.ContainsKey(actorId))
			{
			   // Duplicate ids are ignored, and the first entry keeps its false state.
			   mDependedActorStateDic.Add(actorId, false);
			}
		}

		public bool IsDependedActorId(UInt32 actorId)
		{
			return mDependedActorStateDic.ContainsKey(actorId);
		}
	}
}
