/*
 * Fires its actions when a scene NPC enters a configured state. It matches either one NPC by id
 * or, when no id is set, any NPC in a group. It registers with the current level's SceneNpcHost
 * rather than the switch center. Each notification carries both old and new state, but only the
 * new state is compared.
 */
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// 场景NPC状态改变事件
    /// </summary>
    public class SceneNpcChangeStateEvent : Event
    {
        /// <summary>
        /// NPC的id
        /// </summary>
        public int mNpcId;

        /// <summary>
        /// NPC的分组Id
        /// </summary>
        public int mNpcGroupId;

        /// <summary>
        /// 状态值
        /// </summary>
        public SceneNpcState mStateChangeValue;

        /// <summary>
        /// 是否每次触发
        /// </summary>
        public bool mRecycling;

        /// <summary>
        /// 构造方法
        /// </summary>
        public SceneNpcChangeStateEvent()
        { 

        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mNpcId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);

            mNpcGroupId = CastUtil.ParseInt(eventT[mEventId]["Value2"], 0);

            mStateChangeValue = (SceneNpcState)CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);

            // Only a stored 1 turns recycling on; any other number leaves it false.
            mRecycling = CastUtil.ParseInt(eventT[mEventId]["Value4"],0) == 1 ? true : false;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void  Register(Action[] actions)
        { 
            GameLevel.GetCurLevel().SceneNpcHost.RegistNpcChangeStateEvent(new SceneNpcHost.NpcChangeStateNotify(NpcChangeStateNotify));
            mActions = actions;
        }

        /// <summary>
        /// 状态改变事件通知接受
        /// </summary>
        public bool NpcChangeStateNotify(SceneNpc npc, SceneNpcState oldSatate, SceneNpcState newSatate)
        {
            // A positive NPC id takes priority: when it is set, the group id is never consulted,
            // even for non-matching NPCs.
            if (mNpcId > 0)
            {
                if (mNpcId == npc.NpcId)
                {
                    if (mStateChangeValue == newSatate)
                    {
                        Triger();
                        // Only a non-recycling match returns true; a recycling match falls through
                        // to the final false.
                        if (!mRecycling)
                        {
                            return true;//只触发一次 返回true
                        }
                    }
                }
            }
            else 
            {
                if (mNpcGroupId > 0)
                {
                    // Example: mNpcId 0, mNpcGroupId 4 and target state S. An NPC in group 4
                    // switching to S fires. The same NPC switching to another state, or an NPC
                    // from group 5, does not.
                    if (mNpcGroupId == npc.NpcGroupId && mStateChangeValue == newSatate)
                    {
                        Triger();
                        if (!mRecycling)
                        {
                            return true;//只触发一次 返回true
                        }
                    }
                }
            }

            // Also reached when both ids are 0 or less, in which case nothing ever fires.
            return false;
        }
    }

}
