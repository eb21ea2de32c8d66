/*
 * Holds one map's gameplay logic: a level registry plus one instance each of the timer, counter,
 * killing, spawn point, pickup, scene NPC, zone, virus, outland and simple event hosts. A map is
 * loaded in two calls: a LoadMapRes method fills the hosts from the level, then a LoadLogic method
 * reads config table cells, runs their static actions at once and registers events with their
 * action lists. Tick drives the two timer hosts and the spawn point host each frame. Clear (and
 * Reset) empties every host but keeps the registry. TimerHost, CounterHost and KillingHost are
 * list-backed registries looked up by id or by callback.
 */
using System;
using System.Collections.Generic;

namespace GameBase
{
    public class MapLogicSwitchCenter
    {
        /// <summary>
        /// Set only in the constructor and never changed by Clear. Every Event and Action generated
        /// here, and the zone, pickup, scene NPC and spawn point calls, receive this registry.
        /// </summary>
        private Gameplay.SwitchRegistry mLevel;
        private TimerHost mTimerHost = new TimerHost();
        private TimerHost mProgramTimerHost = new TimerHost();//程序计时器Host,程序内部通过调用RegistTimerEvent来使用
        private CounterHost mCounterHost = new CounterHost();
        private KillingHost mKillingHost = new KillingHost();
        private NpcSpawnPointHost mNpcStartPointHost = new NpcSpawnPointHost();
        private ScenePickupStartPointHost mScenePickupStartPointHost = new ScenePickupStartPointHost();
        private SceneNpcHost mSceneNpcHost = new SceneNpcHost();
        private ZoneHost mZoneHost = new ZoneHost();
        private VirusLogicHost mVirusLogicHost = new VirusLogicHost();
        private OutlandStepHost mOutlandStepHost = new OutlandStepHost();
        private OutlandLogicHost mOutlandLogicHost = new OutlandLogicHost();
        private SimpleEventHost mSimpleEventHost = new SimpleEventHost();

        public MapLogicSwitchCenter(Gameplay.SwitchRegistry level)
        {
            mLevel = level;
        }
        /// <summary>
        /// Same as Clear. The level registry is kept, so the same center can load the next map.
        /// </summary>
        public void Reset()
        {
            Clear();
        }
        public Gameplay.SwitchRegistry GameLevel
        {
            get
            {
                return mLevel;
            }
        }
        public TimerHost TimerHost { get { return mTimerHost; } }
        public TimerHost ProgramTimerHost
        {
            get
            {
                return mProgramTimerHost;
            }
        }

        public CounterHost CounterHost { get { return mCounterHost; } }
        public KillingHost KillingHost { get { return mKillingHost; } }
        public NpcSpawnPointHost NpcSpawnPointHost { get { return mNpcStartPointHost; } }
        public ScenePickupStartPointHost ScenePickupStartPointHost { get { return mScenePickupStartPointHost; } }
        public SceneNpcHost SceneNpcHost { get { return mSceneNpcHost; } }
        public ZoneHost ZoneHost { get { return mZoneHost; } }
        public VirusLogicHost VirusLogicHost { get { return mVirusLogicHost; } }
        public OutlandStepHost OutlandStepHost { get { return mOutlandStepHost; } }

        public OutlandLogicHost OutlandLogicHost { get { return mOutlandLogicHost; } }

        public SimpleEventHost SimpleEventHost { get { return mSimpleEventHost; } }

        
        /// <summary>
        /// Empties each host in turn. Hosts stay empty until a LoadMapRes or LoadLogic call fills
        /// them again, so a Tick after Clear has nothing to drive.
        /// </summary>
        public void Clear()
        {
            TimerHost.Clear();
            ProgramTimerHost.Clear();

            CounterHost.Clear();
            KillingHost.Clear();
            NpcSpawnPointHost.Clear();
            ScenePickupStartPointHost.Clear();
            SceneNpcHost.Clear();
            ZoneHost.Clear();
            VirusLogicHost.Clear();
            OutlandStepHost.Clear();
            OutlandLogicHost.Clear();
            SimpleEventHost.Clear();
        }
        /// <summary>
        /// The content is comma-separated action ids. Each is parsed and turned into the id key *
        /// 10000 + actionId, then generated and run at once; the action is not kept. For example,
        /// key 3 with "1,2" runs actions 30001 and 30002. Ids for which Generate returns null are
        /// skipped, and null or empty content does nothing.
        /// </summary>
        void DoSaticActions(MapLogicType type, int key, string content)
        {
            if (content == null || content == string.Empty) return;

            string[] actionIds = content.Split(',');
            int[] ActionIdList = new int[actionIds.Length];

            for (int i = 0; i < actionIds.Length; ++i)
            {
                ActionIdList[i] = CastUtil.ParseInt(actionIds[i]);
            }

            foreach (int actionId in ActionIdList)
            {

                Action a = Action.Generate(GameLevel, type, key * 10000 + actionId);

                if (a != null)
                {
                    a.Do();
                }
            }
        }
        /// <summary>
        /// The content has the form "eventId,actionId&amp;actionId;...". Both kinds of id are
        /// combined as key * 10 + id, unlike the key * 10000 used for static actions. For example,
        /// key 5 with "1,2&amp;3" registers event 51 with actions 52 and 53. If the event cannot be
        /// generated, its actions are never generated.
        /// </summary>
        void LoadEventAndAction(MapLogicType type, int key, string content)
        {
            if (content == null || content == string.Empty) return;

            string[] eventactions = content.Split(';');

            for (int i = 0; i < eventactions.Length; ++i)
            {

                if (eventactions[i] != null)
                {
                    // Only CR and LF are stripped from the ends of each segment, not spaces. This
                    // lets a cell written over several lines still yield the same pairs.
                    eventactions[i] = eventactions[i].Trim(new char[] { '\r', '\n' });
                }
            }
            foreach (string ea in eventactions)
            {
                if (ea == null) continue;

                string[] eaTmp = ea.Split(',');

                // A segment must have exactly one comma. An empty segment left after a trailing
                // ';' splits into one element and is skipped.
                if (eaTmp == null || eaTmp.Length != 2) continue;

                Event e = Event.Generate(GameLevel, type, key * 10 + CastUtil.ParseInt(eaTmp[0]));

                if (e != null)
                {
                    List<Action> ac = new List<Action>();

                    foreach (string actionId in eaTmp[1].Split('&'))
                    {
                        int _actionId = CastUtil.ParseInt(actionId);
                        Action action = Action.Generate(GameLevel, type, key * 10 + _actionId);

                        if (action != null)
                            ac.Add(action);
                    }

                    // The array can be empty when none of the listed action ids generated an
                    // action.
                    e.Register(ac.ToArray());
                }
            }
        }


        #region 加载主城
        /// <summary>
        /// The main city only loads scene NPCs, with 0 as the second id.
        /// </summary>
        public void MainCityLoad(int mapId)
        {
            SceneNpcHost.Load(GameLevel, mapId, 0);
        }
        #endregion

        #region 加载PVE

        /// <summary>
        /// The instance id fbId is the map passed to SceneNpcHost, and outlandLevelId is the second
        /// id.
        /// </summary>
        public void PVELoadMapRes(int outlandLevelId, int fbId)
        {
            NpcSpawnPointHost.Load();
            SceneNpcHost.Load(GameLevel, fbId, outlandLevelId);
            ZoneHost.Load(GameLevel);
            ScenePickupStartPointHost.Load(GameLevel);
        }
        /// <summary>
        /// Static actions run before events are registered, so they take effect before any event
        /// fires. After that, two specific instance ids pick UI panel types for the training flow.
        /// The crystal id adds four panels and sets the first-enter crosshair flag, and the doorway
        /// id adds three. For any other id the list stays empty and neither UIManager.Trans nor
        /// AddTranWin is called.
        /// </summary>
        public void PVELoadLogic(int outlandLevelId, int fbId)
        {
            PVEDoStaticActions(outlandLevelId);
            PVELoadEventAndAction(outlandLevelId);

            bool bShowWinTrainStateMachine = false;
            bool bShowTaskTrainStateMachine = false;
            
            if (fbId == Global.FB_ID_CRYSTAL)
            {
                Gameplay.CrosshairState.Instance.mIsFirstEnterMap = true;
                bShowWinTrainStateMachine = true;
            }
            else if (fbId == Global.FB_ID_DOORWAY)
            {
                bShowTaskTrainStateMachine = true;
            }
            
            List<Type> classType = new List<Type>();
            if (bShowWinTrainStateMachine)
            {
                classType.Add(typeof(Gameplay.SwitchAutoManualPanel));
                classType.Add(typeof(Gameplay.PropView));
                classType.Add(typeof(Gameplay.WeaponSelect));
                classType.Add(typeof(Gameplay.SnipingRiflePanel));
            }
            if (bShowTaskTrainStateMachine)
            {
                classType.Add(typeof(Gameplay.PropView));
                classType.Add(typeof(Gameplay.WeaponSelect));
                classType.Add(typeof(Gameplay.SnipingRiflePanel));
            }

            if (classType.Count > 0)
            {
                Type[] temp = classType.ToArray();
                UISystem.UIManager.Trans(temp);
                GamePlay.Instance.TrainStateMachine.AddTranWin(temp);
            }
        }

        /// <summary>
        /// The row is looked up by outlandLevelId. There is no try/catch here as in the PVP path,
        /// so any exception from the lookup reaches the caller of PVELoadLogic.
        /// </summary>
        private void PVEDoStaticActions(int outlandLevelId)
        {
            CSVTable dataTable = CSVTableBundle.Load(Definition.PVECFG);
            string rows = dataTable[outlandLevelId]["doStaticActions"];

            DoSaticActions(MapLogicType.PVE, outlandLevelId, rows);
        }
        private void PVELoadEventAndAction(int outlandLevelId)
        {
            CSVTable dataTable = CSVTableBundle.Load(Definition.PVECFG);
            string rows = dataTable[outlandLevelId]["Event&Action"];
            LoadEventAndAction(MapLogicType.PVE, outlandLevelId, rows);
        }
        #endregion

        #region 加载PVP
        /// <summary>
        /// Same resource sequence as PVE, but the scene NPCs are loaded with mapId and 0.
        /// </summary>
        public void PVPLoadMapRes(EPVPGameMode mode, int mapId)
        {
            NpcSpawnPointHost.Load();
            SceneNpcHost.Load(GameLevel, mapId, 0);
            ZoneHost.Load(GameLevel);
            ScenePickupStartPointHost.Load(GameLevel);
        }
        /// <summary>
        /// Both steps read the game mode row first and then the map row. Mode actions therefore
        /// run, and mode events are registered, before those of the map.
        /// </summary>
        public void PVPLoadLogic(EPVPGameMode mode, int mapId)
        {
            PVPDoSaticActions(mode, mapId);
            PVPLoadEventAndAction(mode, mapId);
        }

        /// <summary>
        /// Two passes: the game mode table keyed by (int)mode, then the map table keyed by mapId. A
        /// failed lookup is swallowed and leaves rows empty, so DoSaticActions returns without
        /// doing anything for that pass. The key passed on also differs between passes, which
        /// changes the generated action ids.
        /// </summary>
        private void PVPDoSaticActions(EPVPGameMode mode, int mapId)
        {
            CSVTable dataTable = CSVTableBundle.Load(Definition.PVPGAMEMODECGF);

            string rows = string.Empty;

            try
            {
                rows = dataTable[(int)mode]["doStaticActions"];
            }
            catch (Exception)
            {

            }

            DoSaticActions(MapLogicType.PVP, (int)mode, rows);

            dataTable = CSVTableBundle.Load(Definition.PVPMAPCFG);

            // Resetting here keeps a failed map lookup from running the mode row's actions a
            // second time.
            rows = string.Empty;

            try
            {
                rows = dataTable[mapId]["doStaticActions"];
            }
            catch (Exception)
            {

            }

            DoSaticActions(MapLogicType.PVP, mapId, rows);
        }
        private void PVPLoadEventAndAction(EPVPGameMode mode, int mapId)
        {
            CSVTable dataTable = CSVTableBundle.Load(Definition.PVPGAMEMODECGF);
            string rows = string.Empty;

            try
            {
                rows = dataTable[(int)mode]["Event&Action"];
            }
            catch (Exception)
            {

            }

            
            LoadEventAndAction(MapLogicType.PVP, (int)mode, rows);

            dataTable = CSVTableBundle.Load(Definition.PVPMAPCFG);

            // Reset for the same reason: if the map lookup fails, the mode row's events must not
            // be registered twice.
            rows = string.Empty;

            try
            {
                rows = dataTable[mapId]["Event&Action"];
            }
            catch (Exception)
            {

            }

            LoadEventAndAction(MapLogicType.PVP, mapId, rows);
        }

        #endregion

        /// <summary>
        /// Only timers and spawn points advance per frame. The other hosts act when events are
        /// injected or callbacks are registered.
        /// </summary>
        public void Tick()
        {
            TimerHost.Tick();
            ProgramTimerHost.Tick();
            NpcSpawnPointHost.Tick(mLevel);
        }
    }


    /// <summary>
    /// Timer的容灾主机
    /// </summary>
    public class TimerHost
    {
        /// <summary>
        /// Duplicate ids are allowed, and GetTimer returns the first timer added with a matching
        /// id.
        /// </summary>
        List<Timer> mTimerList = new List<Timer>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public TimerHost()
        {

        }

        /// <summary>
        /// 增加Time到时间托管中心
        /// </summary>
        /// <param name="t"></param>
        public void AddTimer(Timer t)
        {
            if (t == null) return;
            mTimerList.Add(t);
        }

        /// <summary>
        /// 根据Id查找Timer
        /// </summary>
        /// <param name="timerId"></param>
        /// <returns></returns>
        public Timer GetTimer(int timerId)
        {
            foreach (Timer t in mTimerList)
            {
                if (t.mTimerId == timerId)
                    return t;
            }

            return null;
        }

        /// <summary>
        /// An unknown id is ignored silently, so the timer has to be added before its event is
        /// registered.
        /// </summary>
        public void RegistTimerEvent(int timerId, float time, NotifyTimer notify)
        {
            Timer t = GetTimer(timerId);
            if (t == null) return;
            t.Regist(time, notify);
        }
        /// <summary>
        /// foreach over a List throws InvalidOperationException if the list changes during the
        /// loop. A timer callback that adds or clears timers on this host while Tick runs would
        /// make the loop throw.
        /// </summary>
        public void Tick()
        {
            foreach (Timer t in mTimerList)
            {
                t.Tick();
            }
        }

        public void Clear()
        {
            mTimerList.Clear();
        }
    }

    /// <summary>
    /// 逻辑计数器容灾宿主
    /// </summary>
    public class CounterHost
    {
        /// <summary>
        /// Like the timer list, duplicate ids are allowed, and lookups return the first counter
        /// added with the id.
        /// </summary>
        public List<Counter> mCounterList = new List<Counter>();
        public CounterHost()
        {

        }
        public void AddCounter(Counter c)
        {
            if (c == null) return;
            mCounterList.Add(c);
        }

        public Counter GetCounter(int counterId)
        {
            foreach (Counter c in mCounterList)
            {
                if (c.mCounterId == counterId)
                    return c;
            }

            return null;
        }

        /// <summary>
        /// Does nothing when no counter has this id.
        /// </summary>
        public void RegistCounterEvent(int counterId, int count, NotifyCounter notify)
        {
            Counter c = GetCounter(counterId);
            if (c == null) return;
            c.Regist(count, notify);
        }

        /// <summary>
        /// Registers a callback for changes to the count rather than for a target count; an unknown
        /// id is ignored.
        /// </summary>
        public void RegistCounterChangeEvent(int counterId, NotifyCounter notify)
        {
            Counter c = GetCounter(counterId);
            if (c == null) return;
            c.RegistChange(notify);
        }

        public void Clear()
        {
            mCounterList.Clear();
        }
    }

    /// <summary>
    /// 杀人事件容灾主机
    /// </summary>
    public class KillingHost
    {
        /// <summary>
        /// 杀人通知方法签名
        /// </summary>
        /// <returns>False when the callback is done (it is then removed); true keeps it listening</returns>
        public delegate bool KillingEventNotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer,int WeaponTypeId, bool isHeadKilling);

        /// <summary>
        /// Scratch list reused on each injection and emptied after the removals.
        /// </summary>
        List<KillingEventNotify> mKillingToDel = new List<KillingEventNotify>();
        List<KillingEventNotify> mKillingNotify = new List<KillingEventNotify>();

        public KillingHost()
        {

        }

        /// <summary>
        /// 击杀事件产生
        /// </summary>
        /// <param name="attacker"></param>
        public void InjectKillingEvent(AttackerType attackerType, PawnBase attacker, PawnBase suffer,int WeaponTypeId,bool isHeadKilling)
        {
            // Callbacks whose return is false are collected during the loop and removed afterward,
            // so the list is not changed while it is iterated.
            if (mKillingNotify.Count == 0) return;
            // Count is read again on every pass. A callback registered from inside another
            // callback is therefore called in this same injection.
            for (int i = 0; i < mKillingNotify.Count; ++i)
            {

                bool remove = !mKillingNotify[i](attackerType, attacker, suffer, WeaponTypeId,isHeadKilling);

                if (remove)
                {
                    mKillingToDel.Add(mKillingNotify[i]);
                }
            }

            if (mKillingToDel.Count > 0)
            {
                foreach (KillingEventNotify e in mKillingToDel)
                {
                    // Remove takes out the first equal delegate only, so a callback added twice
                    // keeps one copy after a single false return.
                    mKillingNotify.Remove(e);
                }

                mKillingToDel.Clear();
            }
        }

        /// <summary>
        /// 规定当前场景下的杀怪逻辑的事件清理工作由
        /// 杀怪逻辑源通过返回值去清理
        /// </summary>
        /// <param name="notify"></param>
        public void RegistKillingEvent(KillingEventNotify notify)
        {
            mKillingNotify.Add(notify);
        }
        /// <summary>
        /// The pending-removal list is emptied too, so no stale entries carry over to the next map.
        /// </summary>
        public void Clear()
        {
            mKillingToDel.Clear();
            mKillingNotify.Clear();
        }
    }
}
