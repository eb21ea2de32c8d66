using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Knows the level's scene NPCs (carry points, fuel, battle zones, ...) and finds them by id or
    /// by group.
    /// </summary>
    public class SceneNpcHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool NpcChangeStateNotify(SceneNpc npc, SceneNpcState oldState, SceneNpcState newState);

        private List<SceneNpc> mNpcs = new List<SceneNpc>();
        private List<NpcChangeStateNotify> mChangeState = new List<NpcChangeStateNotify>();

        public SceneNpcHost()
        {
        }

        /// <summary>
        /// Ties every scene NPC of the scene to the level.
        /// </summary>
        public void Load(Gameplay.SwitchRegistry level, int fbId, int outlandLevelId)
        {
            foreach (SceneNpc npc in Object.FindObjectsOfType<SceneNpc>())
            {
                npc.Init(level);
                mNpcs.Add(npc);
            }
        }

        public SceneNpc GetSceneNpcById(int npcId)
        {
            return mNpcs.Find(npc => npc.NpcId == npcId);
        }

        /// <summary>
        /// The NPCs of the group; an empty array when there are none.
        /// </summary>
        public SceneNpc[] GetSceneNpcByGroupId(int npcGroupId)
        {
            return mNpcs.FindAll(npc => npc.NpcGroupId == npcGroupId).ToArray();
        }

        public void RegistNpcChangeStateEvent(NpcChangeStateNotify notify)
        {
            mChangeState.Add(notify);
        }

        public void InjectNpcChangeStateEvent(SceneNpc npc, SceneNpcState oldState, SceneNpcState newState)
        {
            foreach (NpcChangeStateNotify notify in mChangeState.ToArray())
            {
                if (notify(npc, oldState, newState))
                {
                    mChangeState.Remove(notify);
                }
            }
        }

        public void Clear()
        {
            mNpcs.Clear();
            mChangeState.Clear();
        }
    }
}
