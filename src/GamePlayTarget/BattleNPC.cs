/*
 * Turns a scene NPC into a timed hold point. While the NPC is enabled and a player pawn stands in
 * its trigger zone, Update adds frame time to a stay timer until StayTime is reached, then calls
 * FinishCallBack and disables the NPC. Start shows only the first animation object, looks up the
 * shared progress bar and registers the zone handlers. Those handlers set the in-zone flag, notify
 * the enter and exit listeners, and open or close the bar, which polls GetProgress. The timer is
 * not reset on exit, so leaving and re-entering resumes from the time already held.
 */
using System;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
    public class BattleNPC : SceneNpc
    {
        public delegate void FinishCallBackTarget(BattleNPC param);
        public FinishCallBackTarget FinishCallBack;

        public delegate void EnterZoneNotify(BattleNPC param);
        public EnterZoneNotify EnterZoneCallBack;
        public EnterZoneNotify ExitZoneCallBack;

        public float StayTime = 10.0f;

        public GameObject[] NpcStateAnim;
        public ZoneTriger Zone;

        private bool enterZone = false;
        private bool isEnable = false;
        private float m_curStayTime = 0.0f;
        private int m_curState = 0;
        private int maxAnimState = 3;

        private TaskProgressbarView m_taskProgressbar;

        public void Start()
        {
            // Start needs at least maxAnimState entries; with fewer, it returns before finding the
            // progress bar or registering the zone, so the NPC never reacts to the player.
            if( NpcStateAnim==null || NpcStateAnim.Length<maxAnimState )
            {
                return;
            }
            foreach( GameObject obj in NpcStateAnim )
            {
                if( obj!=null )
                {
                    obj.SetActive(false);
                }
            }
            if( NpcStateAnim[0]!=null )
            {
                NpcStateAnim[0].SetActive(true);
            }

            m_taskProgressbar = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();

            if( Zone!=null )
            {
                Zone.Register( TriggerEnter,false,TriggerExit,false);
            }
        }
        public void SetEnable(bool param)
        {
            isEnable = param;
        }
        public bool IsEnabled
        {
            get
            {
                return isEnable;
            }
        }
        public void TriggerEnter(Collider collider)
        {
            if( collider == null )
            {
                return;
            }
            if( !isEnable )
            {
                return;
            }
            // Only colliders that carry a PlayerPawnBase count, so other objects entering the zone
            // neither start the timer nor notify listeners.
            if( collider.GetComponent<GameBase.PlayerPawnBase>()==null)
            {
                return;
            }
            enterZone = true;
            if( EnterZoneCallBack!=null )
            {
                EnterZoneCallBack(this);
            }
            if( m_taskProgressbar != null )
            {
                m_taskProgressbar.ShowProgressbar(TaskProgressbarBhvr.Type.BATTLE_TARGET, GetProgress, 6);
                m_taskProgressbar.SetEffect(TaskProgressbarView.EffectType.NORMAL);
            }
        }
        public void TriggerExit(Collider collider)
        {
            if( collider == null )
            {
                return;
            }
            if( !isEnable )
            {
                return;
            }
            if( collider.GetComponent<GameBase.PlayerPawnBase>()==null)
            {
                return;
            }
            enterZone = false;
            // Closes the progress bar found in Start, if there is one.
            if( m_taskProgressbar != null ) m_taskProgressbar.CloseView(TaskProgressbarView.EffectType.NORMAL);
            if( ExitZoneCallBack!=null )
            {
                ExitZoneCallBack(this);
            }
        }
        public void Update()
        {
            if(!isEnable)
            {
                return;
            }
            if(!enterZone)
            {
                return;
            }
            m_curStayTime += Time.deltaTime * 1.0f;
            CheckState();
            if( m_curStayTime >= StayTime )
            {
                if(FinishCallBack!=null)
                {
                    FinishCallBack(this);
                    if( m_taskProgressbar != null ) m_taskProgressbar.CloseView();
                }
                // Disabling stops further accumulation and makes the zone handlers return early,
                // so the finish callback fires once until SetEnable(true) is called again.
                isEnable = false;
                enterZone = false;
            }
        }

        public void CheckState()
        {
            if( StayTime<=0 )
            {
                return;
            }
            int npcState = 0;
            float curTime = m_curStayTime;
            // Splits StayTime into quarters, and the loop rounds m_curStayTime / valueTime up.
            // With StayTime 10 and 3 s held, valueTime is 2.5, the loop subtracts twice (3 → 0.5 →
            // -2) and npcState becomes 2; at exactly 2.5 s it stops at 0 after one step, giving 1.
            float valueTime = 0.25f*StayTime;
            while( curTime>0.0f )
            {
                curTime -= valueTime;
                ++npcState;
            }
            if( m_curState == npcState )
            {
                return;
            }
            // Needs at least three entries, and skips states beyond the last entry.
            if( NpcStateAnim==null || NpcStateAnim.Length<maxAnimState || npcState>=NpcStateAnim.Length )
            {
                return;
            }
            // CheckState only switches entries on, so earlier state objects stay visible as later
            // ones appear; index 0 was shown by Start.
            if( NpcStateAnim[npcState]!=null )
            {
                NpcStateAnim[npcState].SetActive(true);
                if( NpcStateAnim[npcState].GetComponent<Animation>()!=null )
                {
                    NpcStateAnim[npcState].GetComponent<Animation>().Play();
                }
            }

            m_curState = npcState;
        }

        /// <summary>
        /// Feeds the progress bar opened in TriggerEnter. A StayTime of zero reports full progress
        /// instead of dividing, and other results are clamped to 0–1; for example, 4 s of a 10 s
        /// StayTime gives 0.4.
        /// </summary>
        public float GetProgress()
        {
            if( StayTime == 0.0f )
            {
                return 1.0f;
            }
            return Mathf.Clamp(m_curStayTime/StayTime,0,1.0f);
        }

    }
}
