/*
 * Runs one outland session as a singleton actor, from setup through load, play and settlement.
 * Initialize publishes the instance, registers for map-load, player-load and killing events and
 * spawns fixed helper modules; Init then loads base info, tickets and outland tables and starts
 * the first map load. When the formal level named in m_levelMap finishes, the gameplay prefab is
 * downloaded to configure navmesh, camera and start points, tickets are joined as players, and
 * once all have loaded, resources are preloaded, pawns respawned and the level logic and clock
 * started. During play, Tick advances the switch center, the current target, guides and
 * achievements, gated by the loading flag and Pause. Kills, main-character deaths, revive choices
 * and time-outs come back through this class and end in statistics, the revive panel or the
 * settler.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CSVData;
using Table;
using LocalGame.Event;
using GamePlayTarget;
using ResKit;
using UISystem;
using GameAI;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Lifecycle is Initialize, then Init, then the map-load and resource callbacks, then per-frame
    /// Update; Destroy and OnDestroy undo the registrations made along the way.
    /// </summary>
    public class GamePlay : Actor
    {
        /// <summary>
        /// Set in Initialize and cleared in Destroy; code such as TriggerArriveEscortPoint and
        /// PlusEnemyMercenaries reads the session through this static rather than through this.
        /// </summary>
        public static GamePlay mInstance;

        /// <summary>
        /// Looked up only for the DefenceConvoy outland in SetupLevelComponents, so it stays null
        /// elsewhere; OnDestroy unregisters from it only when it was found.
        /// </summary>
        DefenceZone m_defenceZone;

        //--------------
        // 玩法基础数据
        //
        public DropType BossDropType = DropType.CRI_PICK_DROP;
        /// <summary>
        /// Both drop types are replaced with TREASURE_BOX by DropTreasureBox; nothing in this class
        /// sets them back.
        /// </summary>
        public DropType EliteDropType = DropType.SILVER;

        //--------------
        // 剩余游戏时间
        //
        private float m_levelStartTime = 0;
        /// <summary>
        /// Time limit in seconds, set to 30 by Init. GetRestTime counts it down from
        /// m_levelStartTime, which stays 0 until StartLevelLogic stamps the real time, and a 0
        /// start makes GetRestTime report 0 without triggering a time-up.
        /// </summary>
        private long m_levelTime = 0; // s
        /// <summary>
        /// Set true only by OutlandSucceed and false by Initialize and OutlandFailed.
        /// </summary>
        private bool mVictory = false;

        //--------------
        // 自建音源
        public UnityEngine.AudioSource GAudio;

        //--------------
        // GamePlay数据
        //
        private GamePlayBaseInfo m_baseInfo = new GamePlayBaseInfo();

        //--------------
        // 副本数据
        //
        protected OutlandLevelData outlandInfo = new OutlandLevelData();
        /// <summary>
        /// Loaded in SetupOutland after the outland ID is set, since Load receives this and runs
        /// after SetOutlandID.
        /// </summary>
        protected OutlandParam outlandParam = new OutlandParam();
        /// <summary>
        /// Initialised in SetupOutland before RoundCounter is first assigned, because that
        /// assignment can call ApplyMonsterStrength, which adds to this owner.
        /// </summary>
        protected StrengthOwner monsterStrength = new StrengthOwner();

        //
        private PlayerStartPointManager m_startPointManager = new PlayerStartPointManager();
        /// <summary>
        /// Filled from the prefab's OutlandLevelCfg in the download callback of LoadMapFinish; it
        /// receives null when the prefab or its config is missing.
        /// </summary>
        private NavMeshManager m_navMeshManager = new NavMeshManager();

        // 自定义镜头控制
        private SceneCameraController m_cameraController = new SceneCameraController();

        /// <summary>
        /// Built in Initialize from GameLevel, so Init, Join and the load callbacks need Initialize
        /// to have run first.
        /// </summary>
        private TicketGuard m_ticketGuard;

        /// <summary>
        /// Never null after Initialize, because Initialize installs NullTarget.Instance and
        /// SetTarget ignores null.
        /// </summary>
        protected GamePlayTarget.BaseTarget curTarget;
        /// <summary>
        /// Write it through the RoundCounter property, not the field, so a change re-applies
        /// monster strength.
        /// </summary>
        protected SecureInt roundCounter = SecureInt.Create(0);
        protected GamePlayAchieve.AchieveCenter achieveCenter = new GamePlayAchieve.AchieveCenter();
        protected GamePlayDbCache gamePlayDbCache = new GamePlayDbCache();
        /// <summary>
        /// Set at the end of Init; Tick returns immediately until then.
        /// </summary>
        protected bool initialized = false;
        /// <summary>
        /// Only gates the target, guide and achievement ticks and OnPawnDead; the switch center in
        /// Tick ticks whether or not the game is paused.
        /// </summary>
        private bool m_bPause = false;
        /// <summary>
        /// True from LoadLevelById until the prefab download callback finishes setting up the
        /// level; IsMapReady returns this flag.
        /// </summary>
        private bool m_levelLoading = false;

        /// <summary>
        /// LoadMapFinish compares the loaded level's name with this, so it must be set before the
        /// load is started.
        /// </summary>
        String m_levelMap = null;

        /// <summary>
        /// Read after the map loads to look up the background music path.
        /// </summary>
        int m_mapId;

        // Kill Count
        //
        MultiKill m_multiKill = new MultiKill();
        //---------------
        // 火车状态机
        //
        TrainStateMachine m_trainStateMachine;

        /// <summary>
        /// Set by TriggerArriveEscortPoint; while it is true, Tick stops ticking the switch center.
        /// </summary>
        public bool isPreCrossed = false;

        /// <summary>
        /// Starts at OutlandDefine.NOT_SHOW_MAX_SCORE_STATE, set at the end of Initialize.
        /// </summary>
        int mMaxScore;

        /// <summary>
        /// Setup happens in Initialize and Init, not here.
        /// </summary>
        public GamePlay()
        {

        }

        public static GamePlay Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Plain get and set; Initialize resets it to the not-shown state for every session.
        /// </summary>
        public int MaxScore
        {
            get
            {
                return mMaxScore;
            }
            set
            {
                mMaxScore = value;
            }
        }

        /// <summary>
        /// Switches both boss and elite drops to treasure boxes for the rest of the session.
        /// </summary>
        public void DropTreasureBox()
        {
            BossDropType = DropType.TREASURE_BOX;
            EliteDropType = DropType.TREASURE_BOX;
        }

        /// <summary>
        /// Must run before Init: it creates the TicketGuard and spawns the clock and settler
        /// modules that later steps reach through their static Instance.
        /// </summary>
        public override void Initialize()
        {
            // The singleton is published before base initialisation and before any event
            // registration or module spawn below.
            mInstance = this;
            base.Initialize();

            mVictory = false;
            GameLevel.SetGamePlay(this);
            // Installing NullTarget does not bump the round counter, because SetTarget skips the
            // increment for it.
            SetTarget(NullTarget.Instance);

            // Needs GameLevel, so it is created after base.Initialize.
            m_ticketGuard = new TicketGuard(GameLevel);

            // These three registrations are paired with the Unregister calls in Destroy; adding an
            // event here needs a matching removal there.
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnMapLoadFinish>(LoadMapFinish);
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnPlayerLoadFinish>(PlayerLoadFinish);
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnKilling>(Killing);

            // 创建GamePlay相关对象
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnGamePlayCreated>();

            // 预先读取稍后需要加载的声音资源
            for (SoundType key = SoundType.MIN; key < SoundType.MAX_CNT; key += 1)
            {
                // Runs over every SoundType from MIN up to but not including MAX_CNT, fetching
                // each UI sound box through SoundDatabase.
                AudioClipBox audioClip = SoundDatabase.GetUISoundBox(key);
            }

            // 约定任何玩法都从同样的数据开始，所以ClearXXX位置调整大对象全部都在这里
            GameStatistic.Instance.Clear();

            //---------------
            // 创建内部固定模块
            //
            DropMonitor dropMonitor = GameLevel.Spawn<DropMonitor>(this, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false, null);

            //
            GamePlayClock gamePlayClock = GameLevel.Spawn<GamePlayClock>(this, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false, null);

            //
            GamePlaySettler gamePlaySettler = GameLevel.Spawn<GamePlaySettler>(this, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false, null);

            // The sentinel value keeps the max score hidden until a mode assigns a real score.
            MaxScore = OutlandDefine.NOT_SHOW_MAX_SCORE_STATE;
        }

        /// <summary>
        /// Clears the singleton first, then finishes the current target by installing NullTarget,
        /// then removes the event handlers before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            mInstance = null;
            GuideHelper.Instance().Clear();
            // SetTarget calls Finish on the outgoing target, so this is what ends an active target
            // on teardown.
            SetTarget(NullTarget.Instance);
            achieveCenter.Unint();

            // Must remove the same delegates registered in Initialize, or the event center keeps
            // calling into a destroyed session.
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnMapLoadFinish>(LoadMapFinish);
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnPlayerLoadFinish>(PlayerLoadFinish);
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnKilling>(Killing);

            base.Destroy();
        }

        /// <summary>
        /// Uses Unity's SendMessage, so every component on comp's GameObject with an OnDamage
        /// method receives param, and a missing receiver is not an error.
        /// </summary>
        public void FireDamage(Component comp, DamageParam param)
        {
            comp.SendMessage("OnDamage", param, SendMessageOptions.DontRequireReceiver);
        }

        public GamePlayBaseInfo BaseInfo
        {
            get { return m_baseInfo; }
        }

        public OutlandLevelData OutlandInfo
        {
            get { return outlandInfo; }
        }

        public OutlandParam OutlandParam
        {
            get { return outlandParam; }
        }

        public StrengthOwner MonsterStrength
        {
            get { return monsterStrength; }
        }

        public PlayerStartPointManager StartPointManager
        {
            get { return m_startPointManager; }
        }

        public NavMeshManager NavMeshManager
        {
            get { return m_navMeshManager; }
        }

        public SceneCameraController CameraController
        {
            get { return m_cameraController; }
        }

        public TicketGuard TicketGuard
        {
            get { return m_ticketGuard; }
        }

        public GamePlayTarget.BaseTarget CurTarget
        {
            get { return curTarget; }
        }

        /// <summary>
        /// The setter only acts on a real change: assigning an equal SecureInt does nothing, while
        /// a new value is stored and then fed to ApplyMonsterStrength.
        /// </summary>
        public SecureInt RoundCounter
        {
            get { return roundCounter; }
            set
            {

                // Equality goes through SecureInt.Equals rather than reference comparison, so a
                // freshly created SecureInt with the same value counts as unchanged.
                if (!SecureInt.Equals(roundCounter, value))
                {
                    roundCounter = value;

                    // The stored value is read back and passed as a plain int, so strength follows
                    // the new round count.
                    ApplyMonsterStrength(SecureInt.Get(roundCounter));
                }
            }
        }

        public GamePlayAchieve.AchieveCenter AchieveCenter
        {
            get { return achieveCenter; }
        }

        public GamePlayDbCache GamePlayDBCache
        {
            get { return gamePlayDbCache; }
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        public bool Pause
        {
            get { return m_bPause; }
            set { m_bPause = value; }
        }

        /// <summary>
        /// Returns true while a level load is in progress, from LoadLevelById until the download
        /// callback clears m_levelLoading.
        /// </summary>
        protected bool IsMapReady()
        {
            return m_levelLoading;
        }

        public string LevelMap
        {
            get
            {
                return m_levelMap;
            }
        }

        /// <summary>
        /// Lazily spawns the state machine on first read, so merely reading this property, as
        /// WaitRevive does, creates one for any outland.
        /// </summary>
        public TrainStateMachine TrainStateMachine
        {
            get
            {
                if (m_trainStateMachine == null)
                {
                    m_trainStateMachine = GameLevel.Spawn<TrainStateMachine>(this, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false, null);
                }
                return m_trainStateMachine;
            }
        }
        //
        public int MainlandId
        {
            // Delegates to the start point manager, so the value reflects what that manager loaded
            // for the current map.
            get { return m_startPointManager.CurMainlandId; }
        }

        /// <summary>
        /// Order matters: base info first, then the 30-second limit, then tickets, then
        /// SetupOutland, which ends by starting the map load; initialized is set only after all of
        /// it.
        /// </summary>
        public void Init(GamePlayInitParam param)
        {
            // 加载游玩数据
            m_baseInfo.LoadFromInitParam(param);

            // 设置游戏时间
            SetLevelTime(30);

            // 初始化票据系统
            m_ticketGuard.LoadTicketsFromInitParam(param);

            // 加载地图
            SetupOutland(param);

            // Tick begins doing work from here, though its gated parts still wait for the map load
            // to finish.
            initialized = true;
        }

        /// <summary>
        /// A map ID with no MapCSV row makes this return without touching the loading flag or map
        /// name, so no load starts.
        /// </summary>
        protected void LoadLevelById(int mapId)
        {
            var ItemCsv = CSVData.CSVBase<MapCSV>.Instance.GetItem(mapId);
            // Nothing changes on a missing row; m_levelLoading stays as it was.
            if (ItemCsv == null)
            {
                return;
            }

            string mapName = ItemCsv.MapName;

            // The loading flag and the name must be set before LoadLevel, because LoadMapFinish
            // ignores any formal level whose name differs from m_levelMap.
            m_levelLoading = true;
            m_levelMap = mapName;

            // The level is reset before the new formal level is requested.
            GameLevel.ResetLevel();
            LevelLoader.Instance.LoadLevel(new LevelInfo(LevelType.Formal, m_levelMap));

            m_mapId = mapId;
        }

        /// <summary>
        /// Receives every OnMapLoadFinish event; only a formal level whose name matches m_levelMap
        /// proceeds to gameplay setup.
        /// </summary>
        public void LoadMapFinish(LevelInfo levelInfo)
        {
            // Non-formal loads, or a formal load of another map, return here without changing
            // state.
            if (levelInfo.Type != LevelType.Formal
                || m_levelMap != levelInfo.Name)
                return;

            // 载入玩法预制
            string gamePlayPrefabURL = GetGamePlayPrefab();

            string[] path = { gamePlayPrefabURL };
            // All gameplay setup happens inside this callback, after the prefab download
            // completes.
            ObjCache.StartDownload(path, () =>
            {
                OutlandLevelCfg levelCfg = null;
                // When this check fails, levelCfg stays null and the navmesh and camera loaders
                // below receive null.
                if (!string.IsNullOrEmpty(name))
                {
                    UnityEngine.Object prefab = ObjCache.GetObj(gamePlayPrefabURL);
                    if (prefab != null)
                    {
                        // A fresh instance of the downloaded prefab is created; its
                        // OutlandLevelCfg component drives the setup below.
                        GameObject levelObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                        if (levelObj != null)
                        {
                            levelCfg = levelObj.GetComponent<OutlandLevelCfg>();
                            if (levelCfg == null)
                            {
                                // A prefab without OutlandLevelCfg only logs an error; setup
                                // continues with a null config.
                                Debug.LogError(StringTable.ays(128128));
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(StringTable.ays(128276) + name);
                    }
                }

                // Called even when levelCfg is null, so both loaders must accept null.
                m_navMeshManager.Load(levelCfg);
                CameraController.Load(levelCfg);
                // With no config, auto-pickup, drop and clip settings keep their previous values
                // and GAudio is not replaced.
                if (levelCfg != null)
                {
                    OutlandInfo.IsAutoPickup = levelCfg.AutoPickup;
                    OutlandInfo.IsCanDrop = levelCfg.CanDrop;
                    OutlandInfo.Clips = levelCfg.LevelAudios;
                    GAudio = levelCfg.GetComponent<UnityEngine.AudioSource>();
                }
                // Start points are loaded after navmesh and camera, and before players join in
                // MercenariesLoadFinished.
                m_startPointManager.Load();

                // Loads a resource whose path comes from the string table and instantiates it.
                UnityEngine.Object res = Resources.Load(StringTable.ays(128401));
                UnityEngine.Object resInstance = UnityEngine.Object.Instantiate(res);

                // Level components (PVE map resources, camera animations, defence zone, UI) are
                // set up before players join, and both happen before the loading flag clears.
                SetupLevelComponents();
                MercenariesLoadFinished();
                // Clearing the flag lets Tick start the target, guide and achievement updates from
                // the next frame.
                m_levelLoading = false;

                // Music is chosen by the map ID stored in LoadLevelById.
                string musicPath = CSVData.CSVBase<MapCSV>.Instance.GetMusicPathById(m_mapId);
                UISystem.UIManager.PlayMusic(musicPath);
            }, null, ObjCache.CacheType.WORLD_CACHE,
                                    ABContainer.GetABPathType(ResGroup.SCENE), false);
        }


        /// <summary>
        /// Joins every ticket not yet joined; the mJoined flag keeps a repeated call from spawning
        /// a second controller for the same player.
        /// </summary>
        private void MercenariesLoadFinished()
        {
            foreach (PlayerTicket ticket in m_ticketGuard.Tickets.Values)
            {
                // A ticket whose Join returned null stays unjoined and is retried on the next
                // call.
                if (!ticket.mJoined)
                {
                    // 创建玩家
                    PlayerController controller = Join(ticket.mCid);
                    // Only a successful spawn marks the ticket joined.
                    if (controller != null)
                    {
                        ticket.mJoined = true;
                    }
                }
            }
            // 玩家全部加载结束
            if (m_ticketGuard.IsAllPlayersLoadFisnished())
            {
                // When not all players report loaded, nothing starts here; the start waits for a
                // later call once TicketGuard reports all loaded.
                StartCoroutine(MercenariesLoadComplete());
            }
        }

        /// <summary>
        /// Waits until the end of the current frame before the resource preload starts.
        /// </summary>
        IEnumerator MercenariesLoadComplete()
        {
            yield return new WaitForEndOfFrame();

            AllPlayersLoadFinished();
        }

        /// <summary>
        /// OutlandID is passed both as-is and cast to uint; OnResourcesLoaded runs when the preload
        /// finishes.
        /// </summary>
        public void AllPlayersLoadFinished()
        {
            // 预加载对应副本的玩法资源
            ResKit.GamePlayResLoad.StartLoad(outlandInfo.OutlandID, (uint)outlandInfo.OutlandID, OnResourcesLoaded);
        }

        /// <summary>
        /// After preload: unload unused assets, collect garbage, spawn GamePlayGC, respawn every
        /// ticket's pawn, start level logic and achievements, then announce the loaded map.
        /// </summary>
        protected void OnResourcesLoaded()
        {
            // Unused assets are dropped, ResKit is told to unload models, and then a full
            // collection runs.
            Resources.UnloadUnusedAssets();

            //冗余卸载一次ResKit的模型资源
            ResKit.ABContainer.NotifyUnload();

            System.GC.Collect();

            GameLevel.Spawn<GamePlayGC>(this, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false, null);

            // 所有Player都载入，让玩家开始游戏
            foreach (uint id in m_ticketGuard.Tickets.Keys)
            {
                // Ticket keys are used as pawn IDs; a key with no pawn is skipped.
                Pawn pawn = GameLevel.GetPawn(id);
                if (pawn != null)
                {
                    RespawnCtrl ctrl = pawn.GetComponent<RespawnCtrl>();
                    if (ctrl != null)
                    {
                        // The Init respawn is what places the pawns that Join left frozen.
                        ctrl.RespawnNow(RespawnCtrl.RespawnType.NORMAL, RespawnReason.Init);
                    }
                }
            }

            // Level logic starts before the achievement center, and OnGamePlayMapLoadFinish is
            // raised only after both.
            StartLevelLogic();
            achieveCenter.Start();

            // 加载完成
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnGamePlayMapLoadFinish>(LevelMap);
        }

        /// <summary>
        /// Records the player's load; MercenariesLoadFinished checks the combined state through
        /// IsAllPlayersLoadFisnished.
        /// </summary>
        void PlayerLoadFinish(uint cid)
        {
            m_ticketGuard.PlayerLoadFinish(cid);
        }

        /// <summary>
        /// 根据cid创建玩家
        /// </summary>
        public PlayerController Join(uint cid)
        {
            // An unknown cid yields null, and the caller leaves that ticket unjoined.
            PlayerTicket ticket = m_ticketGuard.GetTicket(cid);
            if (ticket == null)
                return null;

            // 创建玩家控制器
            PlayerController controller = GameLevel.Spawn<PlayerController>(null,
                                                Vector3.zero,
                                                Quaternion.identity,
                                                false, null);
            // The controller spawns at the origin with no owner; the pawn below is spawned at the
            // controller's transform.
            controller.Cid = ticket.mCid;
            controller.BehindView = true;

            // Pawn工作基础设置
            Pawn player = GameLevel.Spawn<Pawn>(controller, controller.transform.position, controller.transform.rotation, false, null);
            // Camp comes from the ticket; KillAllEnemyAIByAttackerType uses camp indices to decide
            // who is an enemy.
            player.mCampIndex = ticket.mCampIndex;

            // 玩家控制器控制Pawn
            controller.SetMainPawn(player);
            // The pawn is set as main pawn and then possessed, before its database data is loaded.
            controller.Possess(player);

            // 载入数据库数据
            player.LoadPawnDataFromDB(ticket.mCid);

            // The pawn stays frozen with a RespawnCtrl attached until OnResourcesLoaded respawns
            // it.
            player.Freeze = true;
            // Adds the RespawnCtrl that OnResourcesLoaded and PlayerReset look up.
            AttachRespawnController(player);

            return controller;
        }

        /// <summary>
        /// A delay of zero or less succeeds the battle at once; a positive delay waits through a
        /// coroutine.
        /// </summary>
        protected void SucceedAfterDelay(float delay)
        {
            if (delay <= 0f)
            {
                GameFlow.SucceedBattle();
            }
            else
            {
                StartCoroutine(DelayedSucceed(delay));
            }
        }

        /// <summary>
        /// Waits the given seconds and then succeeds the battle.
        /// </summary>
        IEnumerator DelayedSucceed(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            GameFlow.SucceedBattle();
        }

        /// <summary>
        /// Respawns each ticket holder's current pawn with the Reset reason; players without a
        /// controller, pawn or RespawnCtrl are skipped.
        /// </summary>
        public void PlayerReset()
        {
            foreach (PlayerTicket ticket in TicketGuard.Tickets.Values)
            {
                PlayerController controller = GameLevel.GetController(ticket.mCid);
                if (controller != null)
                {
                    if (controller.MyPawn != null)
                    {
                        PawnBase pawn = controller.MyPawn;
                        RespawnCtrl ctrl = pawn.GetComponent<RespawnCtrl>();
                        if (ctrl != null)
                        {
                            ctrl.RespawnNow(RespawnCtrl.RespawnType.NORMAL, RespawnReason.Reset);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the OnKilling event; all the work happens in HandleKilling.
        /// </summary>
        public void Killing(AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int damage, bool killing,
            UnityEngine.Vector3 dir, HitBoxPos hitPos, int weaponTypeId, int penetrateTimes, long bulletGUID)
        {
            HandleKilling(attackerType, attacker, sufferer, damage, killing, dir, hitPos, weaponTypeId, penetrateTimes, bulletGUID);
        }

        /// <summary>
        /// The switch center ticks whenever the map is not loading, the target-show panel is hidden
        /// and no escort crossing is pending, regardless of Pause.
        /// </summary>
        public void Tick()
        {
            if (!initialized)
                return;

            if (!IsMapReady())
            {
                // Both the panel's visibility and isPreCrossed are checked on every tick.
                if (!BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance().IsVisible && !isPreCrossed)
                {
                    GameLevel.GetSwitchCenter().Tick();
                }
            }

            // Target, guide and achievement updates need both no pause and no load in progress.
            if (!Pause)
            {
                // The loading check is repeated here because the earlier block does not return.
                if (!IsMapReady())
                {
                    if (curTarget != null)
                    {
                        curTarget.Tick();
                    }

                    GuideHelper.Instance().Tick();

                    achieveCenter.Tick();
                }
            }
        }

        /// <summary>
        /// Null is ignored and the current target stays; any other target finishes the old one,
        /// becomes current, may bump the round and is started.
        /// </summary>
        public void SetTarget(BaseTarget target)
        {
            // Returning here leaves curTarget and the round counter unchanged.
            if (target == null)
            {
                return;
            }

            // The old target is finished before the new one replaces it, so Finish always runs on
            // the outgoing target.
            if (curTarget != null)
            {
                curTarget.Finish();
            }

            curTarget = target;
            curTarget.SetOwner(this);
            // NullTarget does not count as a round; any other target does.
            if (curTarget != NullTarget.Instance)
            {
                // For example, a counter at 3 becomes 4, and the setter then calls
                // ApplyMonsterStrength(4).
                RoundCounter = SecureInt.Create(SecureInt.Get(RoundCounter) + 1);
            }
            // Start runs after the owner is set and the round counted, so the target can read the
            // new round.
            curTarget.Start();
        }

        /// <summary>
        /// Kills every living AIPawn that is not an AInpc and whose camp index is neither 0 nor 2,
        /// crediting the given attacker type.
        /// </summary>
        public void KillAllEnemyAIByAttackerType(AttackerType attackerType)
        {
            List<AIPawn> aipawnlist = GameLevel.GetActors<AIPawn>();
            foreach (AIPawn aipawn in aipawnlist)
            {
                if (aipawn != null)
                {
                    if (!aipawn.Dead)
                    {
                        // Camp indices 0 and 2 and AInpc instances are spared.
                        if (!(aipawn is AInpc) &&
                            ((int)aipawn.mCampIndex != 2) &&
                            (aipawn.mCampIndex != 0))
                        {
                            aipawn.KilledBySystem(attackerType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 使用药剂准备
        /// </summary>
        /// <param name="itemUniqueId"></param>
        /// <returns></returns>
        public bool UsePropPrepare(uint itemUniqueId)
        {
            // Before a pixie item is used, trims the pixies already on the field to make room; the
            // default limit is 100.
            const int PIXIE_CNT_MAX = 100;
            int MAX_CNT = PIXIE_CNT_MAX;

            // IceFortress lowers the limit to 5.
            if (OutlandInfo.OutlandID == EnumOutland.IceFortress)
            {
                //修改寒冰副本的地雷上限为5
                MAX_CNT = 5;
            }

            // Determine pixie's type and only count the pixies with the same type
            ItemType itemType = ItemTypeUtil.ParseItemType(itemUniqueId);
            // Only items that parse to the pixie type are trimmed; every other item passes
            // untouched.
            if ((uint)itemType == ItemTypeUtil.PIXIE_TYPE_ID)
            {
                // 清掉多余的水晶地雷
                List<Weapon> onFieldPixieList = GameLevel.GetWeaponsByItemType(itemUniqueId);
                // Sorted by ascending ObjectID, so the lowest IDs are removed first.
                onFieldPixieList.Sort((Weapon a, Weapon b) => { return a.ObjectID.CompareTo(b.ObjectID); });
                // Removes until the count is one below the limit. For example, on IceFortress with
                // 5 placed: 5 >= 5, so the lowest-ID one is destroyed, leaving 4 and room for the
                // new one.
                while (onFieldPixieList.Count >= MAX_CNT)
                {
                    onFieldPixieList[0].Destroy();
                    onFieldPixieList.RemoveAt(0);
                }

                // Both branches return true, so callers always see success.
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 切换到下个地图
        /// </summary>
        public void LoadNextLevel()
        {
            // Clears the switch center before starting the next load, then loads the map listed
            // for the current outland.
            GameLevel.GetSwitchCenter().Clear();

            // A map ID with no MapCSV row makes LoadLevelById return without loading.
            LoadLevelById(GetMapId());
        }

        public void LoadNextStep()
        {
            TriggerNextStep();
        }

        /// <summary>
        /// Advances the outland step; only if StepAdd reports success are the step change injected
        /// and the spawn points for the new step activated.
        /// </summary>
        public void TriggerNextStep()
        {
            // When StepAdd returns false, no event is injected and no spawn points are activated.
            if (outlandInfo.StepAdd())
            {
                GameLevel.GetSwitchCenter().OutlandStepHost.InjectStepChangeEvent(
                    SecureInt.Get(outlandInfo.OutlandStep));

                ActivateSpawnPoints(outlandInfo.OutlandStep);
            }
        }

        /// <summary>
        /// Only EscortShip responds: an even round goes to the RED point and an odd round to BLUE,
        /// so round 4 goes to RED and round 5 to BLUE.
        /// </summary>
        public void OnTimeTravel(SecureInt roundCounter)
        {
            // Other outlands ignore time travel.
            if (outlandInfo.OutlandID == Table.EnumOutland.EscortShip)
            {
                // 每回合交替到达不同的传送点
                if (SecureInt.Get(roundCounter) % 2 == 0)
                {
                    TriggerArriveEscortPoint(TransferPoint.TransferPointType.RED);
                }
                else if (SecureInt.Get(roundCounter) % 2 == 1)
                {
                    TriggerArriveEscortPoint(TransferPoint.TransferPointType.BLUE);
                }
                // 没有第三种情况
            }
        }

        /// <summary>
        /// Sets isPreCrossed at once, then moves the player and the escort mercenaries to the
        /// chosen point inside the fade's callback.
        /// </summary>
        void TriggerArriveEscortPoint(TransferPoint.TransferPointType type)
        {
            // Set on the static instance; from here Tick stops ticking the switch center.
            Instance.isPreCrossed = true;
            // Positions change only in the fade callback, while the screen is covered.
            BehaviourLocator<ScreenAlphaPanel, UISystem.ScreenAlphaBhvr>.GetInstance().StartSceneCameraAnimFade(() =>
            {
                PlayerPawnBase player = Shortcut.GetMainChar();
                TransferPoint point = TransferPoint.GetPoint(type);
                var AIMercenarys = this.GameLevel.GetActors<AIMercenary>();

                // Agents are disabled before moving so the NavMeshAgent does not hold the
                // mercenaries at their old navmesh position.
                DisableAINavMeshAgent(point, AIMercenarys, false);

                // The player is placed exactly on the transfer point with its rotation.
                player.ServerSetPos(point.transform.position, point.transform.rotation, 0);

                // Agents are re-enabled, and the same offsets are applied again, after the player
                // has moved.
                DisableAINavMeshAgent(point, AIMercenarys, true);
            });
        }


        /// <summary>
        /// Toggles the NavMeshAgent of Boss, Guard and Hostage mercenaries and places them around
        /// refPoint; other mercenary types are left untouched.
        /// </summary>
        void DisableAINavMeshAgent(TransferPoint refPoint, List<AIMercenary> aiMercenarys, bool enable)
        {
            for (int i = 0; i < aiMercenarys.Count; ++i)
            {
                // Each type gets its own slot so the three do not overlap.
                switch (aiMercenarys[i].GetSpawnData().Data.MercenaryType)
                {
                    case AIMercenary.AIMercenaryType.Boss:
                        {
                            // The Boss stands one unit to the left of the point, with the point's
                            // rotation.
                            NavMeshAgent navMeshAgent = aiMercenarys[i].gameObject.GetComponent<NavMeshAgent>();
                            navMeshAgent.enabled = enable;
                            aiMercenarys[i].transform.position = refPoint.transform.position + Vector3.left;
                            aiMercenarys[i].transform.rotation = refPoint.transform.rotation;
                        }
                        break;
                    case AIMercenary.AIMercenaryType.Guard:
                        {
                            // The Guard stands one unit to the right.
                            NavMeshAgent navMeshAgent = aiMercenarys[i].gameObject.GetComponent<NavMeshAgent>();
                            navMeshAgent.enabled = enable;
                            aiMercenarys[i].transform.position = refPoint.transform.position + Vector3.right;
                            aiMercenarys[i].transform.rotation = refPoint.transform.rotation;
                        }
                        break;
                    case AIMercenary.AIMercenaryType.Hostage:
                        {
                            // The Hostage stands exactly on the point.
                            NavMeshAgent navMeshAgent = aiMercenarys[i].gameObject.GetComponent<NavMeshAgent>();
                            navMeshAgent.enabled = enable;
                            aiMercenarys[i].transform.position = refPoint.transform.position;
                            aiMercenarys[i].transform.rotation = refPoint.transform.rotation;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The outland ID is passed for both arguments of the PVE map resource load.
        /// </summary>
        protected void LoadPveMapRes()
        {
            GameLevel.GetSwitchCenter().PVELoadMapRes(outlandInfo.OutlandID, outlandInfo.OutlandID);
        }

        /// <summary>
        /// A finished level within the outland just moves on to the next map.
        /// </summary>
        public void OutlandLevelSucceed()
        {
            LoadNextLevel();
        }

        /// <summary>
        /// Announces the win, stops music, pauses the time source, settles achievements, shows the
        /// finish UI and settles with no delay.
        /// </summary>
        public void OutlandSucceed()
        {
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnOutlandFinish>(OutlandInfo.OutlandID, true);
            mVictory = true;

            //停止音乐
            BgmController.MusicSource.Stop();

            // Pausing the time source stops time-driven play before settlement.
            TimeSource.Pause();

            achieveCenter.Settle(true);
            // Only the success path opens the finish window; OutlandFailed goes straight to
            // settlement.
            BehaviourLocator<OutlandFinishUi, UISystem.OutlandFinishBhvr>.GetInstance().ShowFinish(true);
            GamePlaySettler.Instance.Settle(true, 0f);
        }

        /// <summary>
        /// Same sequence as OutlandSucceed with a false result and no finish window.
        /// </summary>
        public void OutlandFailed()
        {
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnOutlandFinish>(OutlandInfo.OutlandID, false);
            mVictory = false;

            //停止音乐
            BgmController.MusicSource.Stop();

            TimeSource.Pause();

            achieveCenter.Settle(false);
            GamePlaySettler.Instance.Settle(false, 0f);
        }



        /// <summary>
        /// Records the death type, puts the train machine into DIED, pauses time and opens the
        /// revive panel with a style chosen by outland.
        /// </summary>
        public void WaitRevive(RevivePanel.ReviveType type, DieType dieType)
        {
            GameStatistic.Instance.DieType = dieType;

            // Reading the property spawns a train machine if none exists, so this runs for every
            // outland.
            if (TrainStateMachine != null)
            {
                TrainStateMachine.IntoState(ETrainState.DIED);
            }

            // Time stays paused until OnPlayerRevied resumes it after a revive.
            TimeSource.Pause();

            RevivePanel.UIStyle uiStyle = RevivePanel.UIStyle.NORMAL;

            // TrainBattle uses the TRAIN style and Battleship the SHIP style; every other outland
            // gets NORMAL.
            if (OutlandInfo.OutlandID == EnumOutland.TrainBattle)
            {
                uiStyle = RevivePanel.UIStyle.TRAIN;
            }
            else if (OutlandInfo.OutlandID == EnumOutland.Battleship)
            {
                uiStyle = RevivePanel.UIStyle.SHIP;
            }
            else
            {
                uiStyle = RevivePanel.UIStyle.NORMAL;
            }

            BehaviourLocator<RevivePanel, UISystem.ReviveBhvr>.GetInstance().
                ShowRevive(type, OnPlayerRevied, uiStyle, dieType);
        }

        /// <summary>
        /// Callback from the revive panel: a revive clears the death type, closes the panel and
        /// resumes time; then the revive type decides between respawning, reporting to the target,
        /// and failing the outland.
        /// </summary>
        private void OnPlayerRevied(RevivePanel.ReviveType revieType, bool isRevived)
        {
            if (isRevived)
            {
                // DieType.MAX is used as the no-death state after a revive.
                GameStatistic.Instance.DieType = DieType.MAX;

                BehaviourLocator<RevivePanel, UISystem.ReviveBhvr>.GetInstance().CloseWindow();

                TimeSource.Resume();
                // The player life timer restarts from zero after a revive.
                GamePlayClock.Instance.ResetPlayerLifeTimer();
            }
            else
            {
                BehaviourLocator<RevivePanel, UISystem.ReviveBhvr>.GetInstance().CloseWindow();
            }

            // A declined self revive fails the outland; an accepted one respawns the main
            // character if still dead and tells the target.
            if (revieType == RevivePanel.ReviveType.SELF_REVIVE)
            {
                if (isRevived)
                {
                    PlayerPawnBase pawn = Shortcut.GetMainChar();
                    if (pawn)
                    {
                        // Only a dead main character is respawned, so a pawn already alive is left
                        // alone.
                        if (pawn.Dead)
                        {
                            // 防止玩家被敌人击中，出现：[主角死亡]->[主角死亡后通知敌人玩家锁定]->[主角尸体认为自己没死亡]的状况
                            pawn.SetPos(pawn.Position, pawn.Rotation, 0);
                            // The pawn's own position and rotation are set again just before the
                            // respawn.
                            pawn.Respawn(RespawnReason.Self);
                        }
                    }

                    if (curTarget != null)
                    {
                        curTarget.FinishPlayerRevived();
                    }
                }
                else
                {
                    // Declining a self revive ends the outland as a failure.
                    OutlandFailed();
                }
            }
            else if (revieType == RevivePanel.ReviveType.TEAM_REVIVE)
            {
                // For a team revive, the target is told the result either way, and only a decline
                // ends in failure.
                if (isRevived)
                {
                    if (curTarget != null)
                    {
                        curTarget.FinishRevive(isRevived);
                    }
                }
                else
                {
                    // The target is told of the decline before the outland fails.
                    if (curTarget != null)
                    {
                        curTarget.FinishRevive(isRevived);
                    }
                    OutlandFailed();
                }
            }
        }

        /// <summary>
        /// Reads the Mapname column of the current outland's row in OutlandLevelCfgcsv and parses
        /// it as the map ID.
        /// </summary>
        public int GetMapId()
        {
            CSVTable table = CSVTableBundle.Load("OutlandLevelCfgcsv");
            // The row is indexed by the outland ID.
            int id = CastUtil.ParseInt(table[outlandInfo.OutlandID]["Mapname"], 10);
            return id;
        }

        /// <summary>
        /// Returns the OutlandAsset column for the current outland, which LoadMapFinish downloads
        /// as the gameplay prefab.
        /// </summary>
        public string GetGamePlayPrefab()
        {
            CSVTable table = CSVTableBundle.Load("OutlandLevelCfgcsv");
            string gpPrefabPath = table[outlandInfo.OutlandID]["OutlandAsset"];
            return gpPrefabPath;
        }

        /// <summary>
        /// Sets the outland ID first, because the achievement center, database cache, parameters
        /// and strength owner all receive this and are initialised after it.
        /// </summary>
        protected void SetupOutland(GamePlayInitParam param)
        {
            // Everything below, and GetMapId in LoadNextLevel, depends on this ID.
            outlandInfo.SetOutlandID(param.OutlandId);
            achieveCenter.Init(this);
            // 初始化数据库缓存
            gamePlayDbCache.Init(this);

            // 加载副本参数
            outlandParam.Load(this);

            // 读取怪物强度
            monsterStrength.Init(this);

            // 初始化回合数
            RoundCounter = outlandInfo.OutlandStep;

            // Ends setup by clearing the switch center and loading the outland's map; the rest of
            // the flow continues in LoadMapFinish.
            LoadNextLevel();
        }

        /// <summary>
        /// Loads PVE map resources, requests camera animations, hooks the defence zone for
        /// DefenceConvoy and opens outland UI, in that order.
        /// </summary>
        protected void SetupLevelComponents()
        {
            LoadPveMapRes();

            ResManage.CameraAnimManager.Instance.LoadCameraAnimList(OnCameraAnimLoaded);

            // Only DefenceConvoy looks up a DefenceZone; if none is in the scene, no handler is
            // registered.
            if (outlandInfo.OutlandID == Table.EnumOutland.DefenceConvoy) //护送车狙击关卡需要HP随护送车随动
            {
                // Finds the first DefenceZone in the loaded scene.
                m_defenceZone = UnityEngine.Object.FindObjectOfType(typeof(DefenceZone)) as DefenceZone;
                if (m_defenceZone != null)
                    m_defenceZone.Register(OnAiEnterDestroyZone, OnAiEnterDestroyZone);
            }

            // UI opens last, after resources and zone hooks are in place.
            ShowOutlandUi();
        }

        /// <summary>
        /// Shows the buff panel for every outland; TaskOutlandA0 adds a timer window and Rotate
        /// adds score and game-count windows.
        /// </summary>
        protected void ShowOutlandUi()
        {
            BehaviourLocator<BuffPanel, UISystem.BuffBhvr>.GetInstance().SetVisible(true);

            // The two outland checks are independent ifs, so both could open windows if IDs ever
            // matched both.
            if (OutlandInfo.OutlandID == EnumOutland.TaskOutlandA0)
            {
                BehaviourLocator<TaskNewTimerView, UISystem.TaskNewTimerBhvr>.GetInstance().OpenWindow();
            }
            if (OutlandInfo.OutlandID == EnumOutland.Rotate)
            {
                BehaviourLocator<ScorePanel, UISystem.ScoreBhvr>.GetInstance().OpenWindow();
                BehaviourLocator<UnlimitGameCntView, UISystem.UnlimitGameCntBhvr>.GetInstance().OpenWindow();
            }
        }

        /// <summary>
        /// Adds camera-type animation clips to the main camera and weapon-type clips to the weapon
        /// camera root, skipping any clip name already present.
        /// </summary>
        public void OnCameraAnimLoaded()
        {
            var animation = Cameras.CachedMainCameraAnim;
            AnimListObj animListObj = ResManage.CameraAnimManager.Instance.GetCameraAnimByType(Table.CameraAnimCsv.AnimType.CAMERA);
            if (animListObj != null)
            {
                foreach (AnimDef animDef in animListObj.animations)
                {
                    // The name check keeps a reload from adding the same clip twice.
                    if (animation.GetClip(animDef.name) == null)
                    {
                        animation.AddClip(animDef.animClip, animDef.name);
                    }
                }
            }

            // The same variable is reused for the weapon camera root's animation.
            animation = Cameras.CachedWeaponCameraRootAnim;
            animListObj = ResManage.CameraAnimManager.Instance.GetCameraAnimByType(Table.CameraAnimCsv.AnimType.WEAPON);
            if (animListObj != null)
            {
                foreach (AnimDef animDef in animListObj.animations)
                {
                    if (animation.GetClip(animDef.name) == null)
                    {
                        animation.AddClip(animDef.animClip, animDef.name);
                    }
                }
            }
        }

        /// <summary>
        /// Loads PVE logic, creates mercenaries, stamps the start time for GetRestTime, then starts
        /// the clock and resets the life timer.
        /// </summary>
        protected void StartLevelLogic()
        {
            GameLevel.GetSwitchCenter().PVELoadLogic(outlandInfo.OutlandID, outlandInfo.OutlandID);
            CreateMercenariesForOutland();

            // From here GetRestTime stops returning its early 0 and counts down from m_levelTime.
            m_levelStartTime = Time.realtimeSinceStartup; //单位秒

            // The clock starts only after logic and mercenaries exist.
            GamePlayClock.Instance.StartClock();
            GamePlayClock.Instance.ResetPlayerLifeTimer();
        }


        /// <summary>
        /// Adds the RespawnCtrl that later respawn calls look up on the pawn.
        /// </summary>
        protected void AttachRespawnController(Pawn pawn)
        {
            pawn.gameObject.AddComponent<RespawnCtrl>();
        }

        /// <summary>
        /// Ignores non-lethal hits. For player or AI kills, it records statistics, counts monster
        /// kills and multi-kills, and sends non-AI pawn deaths to OnPawnDead; every kill, system
        /// ones included, is then passed to the switch center.
        /// </summary>
        protected void HandleKilling(AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int damage, bool killing,
            UnityEngine.Vector3 dir, HitBoxPos hitPos, int weaponTypeId, int penetrateTimes, long bulletGUID)
        {
            // Only killing blows are handled; plain damage returns here.
            if (!killing)
            {
                return;
            }

            // System kills and kills from entering the destroy zone skip statistics and multi-kill
            // counting.
            if (attackerType != AttackerType.SYSTEM && attackerType != AttackerType.AI_ENTER_DESTROY_ZONE)
            {
                GameStatistic.Instance.InjectKillingEvent(attackerType, attacker, sufferer, weaponTypeId,
                        GamePlayTarget.GamePlayTargetType.NONE, hitPos);

                // 统计玩家连续击杀数
                if (sufferer is AIPawn)
                {
                    var npc = sufferer as AIPawn;
                    // Only AI types classed as monsters feed the counters below.
                    if (AITypeTools.IsMonster(npc.AIType))
                    {
                        // A headshot counts 2 toward the KILL_UNIT counter and any other hit
                        // counts 1.
                        CounterTrigger.Instance.KillUnitEvent((uint)(npc.NpcId), (uint)TaskCircleCsv.CounterType.KILL_UNIT, (uint)((hitPos == HitBoxPos.HEAD) ? 2 : 1), (uint)(outlandInfo.OutlandID), false, false,
                            0);

                        if (npc.AIType == AIType.Boss)
                        {
                            CounterTrigger.Instance.BossKilledEvent((uint)(npc.NpcId), (uint)(outlandInfo.OutlandID), 1);
                        }


                        // 击杀多只怪物统计
                        if (m_multiKill.BulletId == bulletGUID)
                        {
                            // Another kill by the same bullet. For example, bullet A kills three
                            // monsters: the first kill stores A with Cnt 0, and the next two raise
                            // Cnt to 2.
                            ++m_multiKill.Cnt;
                        }
                        else
                        {
                            // A kill by a new bullet first reports the previous bullet's count;
                            // with the example above, 2 is reported when the next monster dies to
                            // a different bullet.
                            if (m_multiKill.Cnt > 0)
                            {
                                GameFlow.GetEventCenter().Trigger<LocalGame.Event.OneShotKillMul>(m_multiKill.Cnt);
                                // 同时，目标系统也捕获对应的次数
                                CounterTrigger.Instance.OneShotMultiKill((uint)(m_multiKill.Cnt), 0, (uint)(outlandInfo.OutlandID), 0);
                            }
                            // The new bullet becomes current with its count back at 0.
                            m_multiKill.BulletId = bulletGUID;
                            m_multiKill.Cnt = 0;
                        }
                    }
                }
                else
                {
                    // Non-AI pawns are treated as players and handed to OnPawnDead, which acts
                    // only for the main character.
                    if (sufferer is Pawn)
                    {
                        OnPawnDead(sufferer as Pawn);
                    }
                }
            }

            // Headshot is reduced to a bool for the switch center.
            GameLevel.GetSwitchCenter().KillingHost.InjectKillingEvent(attackerType, attacker, sufferer, weaponTypeId, hitPos == HitBoxPos.HEAD);
        }

        /// <summary>
        /// A fixed 3 seconds, whatever pawn is passed.
        /// </summary>
        public float GetSuperTime(PlayerPawnBase pawn)
        {
            return 3.0f;
        }

        /// <summary>
        /// Also a fixed 3 seconds, whatever pawn is passed.
        /// </summary>
        public float GetRespawnTime(PlayerPawnBase pawn)
        {
            return 3.0f;
        }



        /// <summary>
        /// Only Rotate adds strength. Its parameter is roundCount + BeginNum - 1, so with BeginNum
        /// 5 and round 3 the value added is 7.
        /// </summary>
        protected void ApplyMonsterStrength(int roundCount)
        {
            if (OutlandInfo.OutlandID == Table.EnumOutland.Rotate)
            {
                StrengthBase.StreagthParam strengthParam = new StrengthBase.StreagthParam();
                var outlandData = CSVData.Outland.Instance.GetOutlandDataById(outlandInfo.OutlandID);
                // The offset shifts round numbering so round 1 maps to the table's BeginNum.
                strengthParam.Params.Add(roundCount + (outlandData.BeginNum - 1));
                MonsterStrength.AddAIStrength(strengthParam);
            }
        }

        /// <summary>
        /// Activates the NPC spawn points the switch center holds for this outland and step.
        /// </summary>
        protected void ActivateSpawnPoints(SecureInt roundCounter)
        {
            GameLevel.GetSwitchCenter().NpcSpawnPointHost.ActiveByStep(outlandInfo.OutlandID, roundCounter);
        }

        /// <summary>
        /// Acts only for the main character and only while not paused: it steps the outland back
        /// one step, to no lower than 1, then opens the revive window after 3 seconds.
        /// </summary>
        public void OnPawnDead(PlayerPawnBase pawn)
        {
            if (pawn == null || !pawn.IsMainChar())
                return;                   // 如果死亡的不是主角（队友），则不做处理

            if (Pause)
                return;

            // A step of 1 stays at 1; a step of 4 becomes 3.
            if (OutlandInfo.OutlandStep > 1)
            {
                OutlandInfo.OutlandStep = OutlandInfo.OutlandStep - 1;
            }

            // The 3-second delay runs before WaitRevive, without hiding the ash effect.
            StartCoroutine(WaitAndReviveWindowShow(3.0f));
        }

        /// <summary>
        /// After the delay, optionally ends the HP window's ash effect, then asks for a self revive
        /// with a normal death type.
        /// </summary>
        IEnumerator WaitAndReviveWindowShow(float delayTime, bool hideEffect = false)
        {
            yield return new WaitForSeconds(delayTime);

            // hideEffect defaults to false, and OnPawnDead uses the default.
            if (hideEffect)
            {
                BehaviourLocator<HPWindow, UISystem.HPBhvr>.GetInstance().EndAshEffect();
            }

            WaitRevive(RevivePanel.ReviveType.SELF_REVIVE, DieType.NORMAL);
        }

        /// <summary>
        /// Kills an AI entering the destroy zone only when the round counter is a multiple of 20,
        /// such as 20 or 40; other rounds leave it alive.
        /// </summary>
        public void OnAiEnterDestroyZone(AIPawn ai)
        {
            // The system kill it issues is skipped by HandleKilling's statistics but still reaches
            // the switch center.
            if (SecureInt.Get(RoundCounter) % 20 == 0)
            {
                ai.KilledBySystem(AttackerType.AI_ENTER_DESTROY_ZONE);
            }
        }

        /// <summary>
        /// Unity calls this when the object is destroyed; it removes the defence zone handlers
        /// registered for DefenceConvoy.
        /// </summary>
        public void OnDestroy()
        {
            if(m_defenceZone != null)
                m_defenceZone.Unregister(OnAiEnterDestroyZone, OnAiEnterDestroyZone);
        }

        //GamePlay时间
        public void SetLevelTime(long seconds)
        {
            // Only sets the limit; the countdown starts when StartLevelLogic stamps the start
            // time.
            m_levelTime = seconds;
        }

        /// <summary>
        /// Returns remaining seconds, never below 0, and opens a team revive for time-up once time
        /// is out and neither the revive nor the pause view is active.
        /// </summary>
        public long GetRestTime()
        {
            if (m_levelStartTime == 0)
            {
                return 0;
            }
            // Both times are truncated before subtracting. For example, a limit of 30, a start of
            // 100.7 (100) and now 131.2 (131) give -1.
            long restTime = m_levelTime + (long)m_levelStartTime - (long)Time.realtimeSinceStartup;
			// While the revive panel is showing, repeated calls do not open it again.
			if (restTime <= 0 && !BehaviourLocator<RevivePanel, UISystem.ReviveBhvr>.GetInstance().isActive &&
			!BehaviourLocator<PauseView, UISystem.PauseBhvr>.GetInstance().isActive) {
                WaitRevive(RevivePanel.ReviveType.TEAM_REVIVE, DieType.TIMEUP);
            }
            // Negative remainders are reported as 0.
            return (restTime >= 0) ? restTime : 0;
        }

        /// <summary>
        /// Only TrainBattle, IceFortress, Battleship, TaskOutlandB1 and TaskOutlandC1 create
        /// mercenaries at level start.
        /// </summary>
        protected void CreateMercenariesForOutland()
        {
            if ((outlandInfo.OutlandID == EnumOutland.TrainBattle) ||
                (outlandInfo.OutlandID == EnumOutland.IceFortress) ||
                (outlandInfo.OutlandID == EnumOutland.Battleship) ||
                (outlandInfo.OutlandID == EnumOutland.TaskOutlandB1) ||
                (outlandInfo.OutlandID == EnumOutland.TaskOutlandC1))
            {
                PlusEnemyMercenaries();
            }
        }

        /// <summary>
        /// Does nothing unless the cached boss entry exists and activates an enemy player; it
        /// spawns at the configured PLAYER point or, failing that, one unit forward of the main
        /// character.
        /// </summary>
        public void CreateEnemyPlayer()
        {
            if (GamePlayDBCache.Boss == null
                || !GamePlayDBCache.Boss.ActiveEnemyPlayer())
            {
                return;
            }

            SimplePosPoint point = SimplePosPoint.GetPoint(SimplePosPoint.SimplePosPointType.PLAYER,
                OutlandDefine.ENEMY_PLAYER_INDEX_OF_PBOINT_ARRAY);

            // A missing point is logged, and the spawn falls back to the main character's
            // position.
            if (point != null)
            {
                AIPawn AiEnemyPlayer = AIPawn.CreateEnemyPlayer(GameLevel, point.transform.position, point.transform.rotation);
            }
            else
            {
                // The fallback needs a main character to exist.
                Debug.LogError("Cannot find player enemy simple pos point.");

                PlayerPawnBase MainPlayer = Shortcut.GetMainChar();
                AIPawn AiEnemyPlayer = AIPawn.CreateEnemyPlayer(GameLevel,
                                                                MainPlayer.Position + UnityEngine.Vector3.forward,
                                                                UnityEngine.Quaternion.identity);
            }
        }

        /// <summary>
        /// Slot 0 spawns a Boss and slot 1 a Guard, each only when its sub-equip slot exists and
        /// activates a mercenary.
        /// </summary>
        public void CreateEnemyMercenaries()
        {
            AIMercenary.AIMercenaryType[] pAIMercenaryType = { AIMercenary.AIMercenaryType.Boss,
                                                                AIMercenary.AIMercenaryType.Guard};
            for (int i = 0; i < pAIMercenaryType.Length; i++)
            {
                // Inactive or empty slots are skipped without logging.
                if (GamePlayDBCache.SubEquipSlots[i] == null
                || !GamePlayDBCache.SubEquipSlots[i].ActiveMercenary())
                {
                    continue;
                }

                AIMercenary.MercenarySpawnData SpawnData = new AIMercenary.MercenarySpawnData();
                SpawnData.Type = pAIMercenaryType[i];

                // MERCENARY points are indexed by slot, so slot i uses point i.
                SimplePosPoint point = SimplePosPoint.GetPoint(SimplePosPoint.SimplePosPointType.MERCENARY, i);

                if (point != null)
                {
                    AIMercenary AiEnemyMercenary = AIMercenary.CreateMercenary(GameLevel, point.transform.position, point.transform.rotation, SpawnData);
                }
                else
                {
                    Debug.LogError("Cannot find player enemy mercenary simple pos point at index = " + i);

                    // The fallback is one unit forward of the main character, then left for slot 0
                    // or right for slot 1.
                    PlayerPawnBase MainPlayer = Shortcut.GetMainChar();
                    AIMercenary AiEnemyMercenary = AIMercenary.CreateMercenary(GameLevel,
                                                                            MainPlayer.Position + UnityEngine.Vector3.forward + (i == 0 ? UnityEngine.Vector3.left : UnityEngine.Vector3.right),
                                                                            UnityEngine.Quaternion.identity,
                                                                            SpawnData);
                }
            }
        }

        /// <summary>
        /// Spawns a Boss and a Guard from the equip slots, skipping TrainBattle slots whose
        /// mercenary died last time when the last outland ID was above FairyLand.
        /// </summary>
        private void PlusEnemyMercenaries()
        {
            AIMercenary.AIMercenaryType[] pAIMercenaryType = { AIMercenary.AIMercenaryType.Boss,
                                                                AIMercenary.AIMercenaryType.Guard};
            for (int i = 0; i < pAIMercenaryType.Length; ++i)
            {
                // 检查佣兵是否出现
                if (i == 0)
                {
                    // The carried-over check applies only in TrainBattle; mercenary 1 maps to slot
                    // 0 and mercenary 2 to slot 1.
                    if (OutlandInfo.OutlandID == EnumOutland.TrainBattle)
                    {
                        if (!GameContext.GetInstance().GetLastOutlandState().MercenaryAlive1)
                        {
                            // A dead mercenary is still spawned when the last outland ID was
                            // FairyLand or lower.
                            if (GameContext.GetInstance().GetLastOutlandState().OutlandId > EnumOutland.FairyLand)
                            {
                                continue;
                            }
                        }
                    }
                }

                if (i == 1)
                {
                    if (OutlandInfo.OutlandID == EnumOutland.TrainBattle)
                    {
                        if (!GameContext.GetInstance().GetLastOutlandState().MercenaryAlive2)
                        {
                            if (GameContext.GetInstance().GetLastOutlandState().OutlandId > EnumOutland.FairyLand)
                            {
                                continue;
                            }
                        }
                    }
                }

                if (i == 2)
                {
                    if (OutlandInfo.OutlandID == EnumOutland.TrainBattle)
                    {
                        if (!GameContext.GetInstance().GetLastOutlandState().MercenaryAlive3)
                        {
                            if (GameContext.GetInstance().GetLastOutlandState().OutlandId > EnumOutland.FairyLand)
                            {
                                continue;
                            }
                        }
                    }
                }

                // Slot activity is checked after the carry-over rule, so both must allow the
                // spawn.
                if (GamePlayDBCache.EquipSlots[i] == null
                    || !GamePlayDBCache.EquipSlots[i].ActiveMercenary())
                {
                    continue;
                }

                // Opens the mercenary window for each active slot, before the Spain check below.
                BehaviourLocator<Mercenary, UISystem.MercenaryBhvr>.GetInstance().OpenWindow();

                AIMercenary.MercenarySpawnData SpawnData = new AIMercenary.MercenarySpawnData();
                SpawnData.Type = pAIMercenaryType[i];

                SimplePosPoint point = SimplePosPoint.GetPoint(SimplePosPoint.SimplePosPointType.MERCENARY, i);

                // In Spain the method returns on the first active slot, so no mercenary is created
                // there.
                if (Instance.OutlandInfo.OutlandID == EnumOutland.Spain)
                {
                    return;
                }

                if (point != null)
                {
                    AIMercenary AiEnemyMercenary = AIMercenary.CreateMercenary(GameLevel, point.transform.position, point.transform.rotation, SpawnData);
                }
                else
                {
                    Debug.LogError("Cannot find player enemy mercenary simple pos point at index = " + i);

                    PlayerPawnBase MainPlayer = Shortcut.GetMainChar();
                    // This fallback puts the mercenary left or right of the main character with no
                    // forward offset.
                    AIMercenary AiEnemyMercenary = AIMercenary.CreateMercenary(GameLevel,
                                                                            MainPlayer.Position + (i == 0 ? UnityEngine.Vector3.left : UnityEngine.Vector3.right),
                                                                            UnityEngine.Quaternion.identity,
                                                                            SpawnData);
                }
            }
        }

        /// <summary>
        /// Returns an array of five aligned with the type list; inactive entries and entries with
        /// no spawn point stay null.
        /// </summary>
        public AIPerformer[] CreatePerformers()
        {
            // Agent tracking is enabled even when no performer ends up being created.
            AgentTracker.SetEnabled(true);

            AIPerformer.AIPerformerType[] pAIPerformerType =
    {
        AIPerformer.AIPerformerType.FisherMan,
        AIPerformer.AIPerformerType.Dancer,
        AIPerformer.AIPerformerType.Coach,
        AIPerformer.AIPerformerType.news,
        AIPerformer.AIPerformerType.ancestor
    };
            SimplePosPoint.SimplePosPointType[] pSimplePosPointType =
    {
        SimplePosPoint.SimplePosPointType.PERFORMER_STUDENT,
        SimplePosPoint.SimplePosPointType.PERFORMER_STUDENT,
        SimplePosPoint.SimplePosPointType.PERFORMER_STUDENT,
        SimplePosPoint.SimplePosPointType.PERFORMER_OFFICER,
        SimplePosPoint.SimplePosPointType.PERFORMER_SAGE
    };
            // These three arrays are parallel: entry i gives the performer type, the point type
            // and the index within that point type.
            int[] iPointIndex =
    {
        0, 1, 1, 0, 0
    };

            // Sized to the type list, so callers can index by performer position.
            AIPerformer[] pAIPerformers = new AIPerformer[pAIPerformerType.Length];

            for (int i = 0; i < pAIPerformerType.Length; i++)
            {
                // The cached performer at the same index must exist and report active resources.
                if (GamePlayDBCache.AIPerformers[i] == null
                    || !GamePlayDBCache.AIPerformers[i].IsActiveRes())
                {
                    continue;
                }

                AIPerformer.PerformerSpawnData SpawnData = new AIPerformer.PerformerSpawnData();
                SpawnData.Type = pAIPerformerType[i];

                SimplePosPoint point = SimplePosPoint.GetPoint(pSimplePosPointType[i], iPointIndex[i]);
                // A missing point is only logged, and that array entry stays null.
                if (point != null)
                {
                    pAIPerformers[i] = AIPerformer.CreatePerformer(GameLevel, point.transform.position, point.transform.rotation,
                    SpawnData);
                }
                else
                {
                    Debug.LogError("Cannot find performer simple pos point, type = " + pSimplePosPointType[i] +
                                    "index = " + iPointIndex[i]);
                }
            }

            // The array may hold nulls, so callers should check each entry.
            return pAIPerformers;
        }

        #region TestMethod

        //测试代码
        public void Update()
        {
            // The level's own tick (switch center, target, guide, achievements), each frame.
            Tick();

            // [End]检查-通关(满分)
            if (Input.GetKeyUp(KeyCode.End))
            {
                // The End key forces a successful settlement.
                OutlandSucceed();
            }
            // [Home]检查-失败
            else if (Input.GetKeyUp(KeyCode.Home))
            {
                // The Home key forces a failed settlement.
                OutlandFailed();
            }
        }

        #endregion
    }
}
