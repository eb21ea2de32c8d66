/*
 * Holds the client copy of a networked match: mode state, round state, current and maximum time,
 * the local camp, and the mode info. Initialize registers the object as the static instance and as
 * GameLevel.GamePlay, then starts effects, camera animations and the count view; Destroy undoes
 * these and destroys the statistics object. Each proxy update reads the base actor data, then mode
 * state, round state and the two times, then hands the stream to NetGameStatistic.Instance. Static
 * data arrives once through RespondStaticData, between BeginState and EndState. Between updates,
 * Tick moves the current time toward the maximum on the client.
 */
using Gameplay;
using ShareCode.AC;
using UISystem;
using UnityEngine;
using Table;
using Util;

namespace NetGame.GamePlay
{
    public class NetGamePlay : NetActor
    {
        /// <summary>
        /// Set by Initialize and cleared by Destroy, so Instance returns null before a match starts
        /// and after it ends.
        /// </summary>
        static private NetGamePlay sInstance = null;
        public ModeInfo ModeInfo { get { return modeSettings; } }
        /// <summary>
        /// Filled by RespondStaticData, which sets OutlandId and then calls LoadStaticData.
        /// </summary>
        protected ModeInfo modeSettings = new ModeInfo();

        /// <summary>
        /// Created only in RespondStaticData, and only for some modes; Destroy destroys it and sets
        /// it back to null.
        /// </summary>
        public NetGameStatistic GameStatistic = null;

        private GamePlayModeState modeState;
        private GamePlayRoundState roundState;

        /// <summary>
        /// Arrives from the stream as an int and is then advanced by Tick, never past maxTime.
        /// </summary>
        private float curTime;
        private float maxTime;
        private Camp mainCamp;

        public NetGamePlay()
        {
            // A nonzero constant table entry turns movement replication on; zero turns it off.
            IsReplicateMovement = ConstantTable.GetInt(92124) != 0;
        }

        public Camp MainCamp
        {
            get { return mainCamp; }
            set { mainCamp = value; }
        }

        public static NetGamePlay Instance
        {
            get
            {
                return sInstance;
            }
        }

        public GamePlayModeState ModeState
        {
            get
            {
                return modeState;
            }
        }
        public GamePlayRoundState RoundState
        {
            get
            {
                return roundState;
            }
        }
        public float CurTime
        {
            get
            {
                return curTime;
            }
        }
        public float MaxTime
        {
            get
            {
                return maxTime;
            }
        }

        /// <summary>
        /// The reads must match the sender's write order exactly: a byte mode state, a byte round
        /// state, an int current time, then an int max time. OnModeStateChanged runs only when the
        /// mode byte differs from the stored one. Round state and both times are overwritten on
        /// every update.
        /// </summary>
        protected void DeserializeState(RPCStreamParser parser, SerializeState state)
        {
            parser.Out(out byte newModeState);
            if ((byte)modeState != newModeState)
            {
                modeState = (GamePlayModeState)newModeState;

                OnModeStateChanged(modeState);
            }

            parser.Out(out byte newRoundState);
            roundState = (GamePlayRoundState)newRoundState;

            parser.Out(out int cur);
            // Every update replaces the time, so fractional progress from Tick is dropped. For
            // example, a local 12.7 becomes 13 when the stream carries 13.
            curTime = cur;
            parser.Out(out int max);
            maxTime = max;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Registration comes first so that anything reading Instance or GameLevel.GamePlay
            // during the rest of setup finds this object.
            sInstance = this;
            GameLevel.GamePlay = this;

            Application.runInBackground = ConstantTable.GetInt(92064) != 0;

            ResManage.AtlasManager.Instance.SetLockIconFlag(ConstantTable.GetInt(92068) != 0);
            // OnCameraAnimLoaded is passed as the callback that copies clips onto the camera
            // animations once the list is loaded.
            ResManage.CameraAnimManager.Instance.LoadCameraAnimList(OnCameraAnimLoaded);
            ImpactEffectSpawner.Initialize();
            GameWeapon.BulletTrailManager.StartWorking();

            BehaviourLocator<PvpCountView, PVPCountBhvr>.GetInstance().Show();
        }
        public override void Destroy()
        {
            // Destroy applies its own constant table entries for these two settings; it does not
            // restore the values that were in place before Initialize.
            Application.runInBackground = ConstantTable.GetInt(92072) != 0;
            ResManage.AtlasManager.Instance.SetLockIconFlag(ConstantTable.GetInt(92076) != 0);
            ImpactEffectSpawner.Destroy();
            GameWeapon.BulletTrailManager.StopWorking();

            BehaviourLocator<PvpCountView, PVPCountBhvr>.GetInstance().Hide();
            GameLevel.GamePlay = null;
            sInstance = null;
            // Modes that never created statistics leave GameStatistic null, so it is checked
            // before Destroy.
            if (GameStatistic != null)
                GameStatistic.Destroy();
            GameStatistic = null;

            base.Destroy();
        }

        public override void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeProxy(serializer, state);
            // The order of reads is base actor data, then match state, then statistics. The
            // subclass readers that follow depend on the stream position this leaves.
            DeserializeState(serializer, state);
            NetGameStatistic.Instance.OnSerializeProxy(serializer);
        }

        public override void BeginTranserStaticData()
        {
            // Opens a state with a constant table id. RespondStaticData closes it with EndState
            // after it has read the static data.
            BeginState((uint)ConstantTable.GetInt(92080));
        }
        public override void RespondStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
        {
            // These starting values are overwritten by parser.Out. The stream carries an int
            // outland id and then a byte camp.
            int a = ConstantTable.GetInt(92084);
            byte b = (byte)ConstantTable.GetInt(92088);

            parser
            .Out(out a)
            .Out(out b)
            ;

            ModeInfo.OutlandId = a;
            // OutlandId must be set before LoadStaticData, because the load reads mode data for
            // that outland.
            ModeInfo.LoadStaticData();

            MainCamp = (Camp)(b);

            EndState();

            // Team statistics are created when Mode is 0 or equals a configured byte. Initialize
            // makes them NetGameStatistic.Instance, which PlayerInfoStatisticHelper.Parse needs in
            // order to read anything.
            if (ModeInfo.Mode == 0 || (byte)ModeInfo.Mode == ConstantTable.GetInt(92092))
            {
                GameStatistic = new NetGameStatisticTeam();
                GameStatistic.Initialize();
            }
        }

        protected override void RefreshModeUi()
        {
            base.RefreshModeUi();

            // Hides the loading window when the mode state equals either of two configured values.
            // OnModeStateChanged makes the same check on a state change, using its own table
            // entries.
            if ((byte)ModeState == ConstantTable.GetInt(92096) || (byte)ModeState == ConstantTable.GetInt(92100))
                BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().Hide();

            BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().ShowOnMode(ModeInfo.FireMode);
            // The outland's IsShowRadar decides whether the match shows the radar.
            if (ModeInfo.IsShowRadar)
                BehaviourLocator<PvpRadarView, PVPRadarBhvr>.GetInstance().OpenWindow();
        }

        public override void Tick()
        {
            // The delta is read before base.Tick runs. The flag passed to DeltaTime comes from the
            // constant table.
            float a = TimeSource.DeltaTime(ConstantTable.GetInt(92104) != 0);

            base.Tick();

            // The timer only counts while below the maximum and is clamped on overshoot. For
            // example, 59.8 plus 0.5 with a max of 60 gives 60.3, which is stored as 60. It then
            // stays there until an update raises maxTime.
            if (curTime < maxTime)
            {
                curTime += a;
                if (curTime >= maxTime)
                    curTime = maxTime;
            }
        }

        //NetGamePlay逻辑
        //ModeState改变时
        protected void OnModeStateChanged(GamePlayModeState state)
        {
            // Called only from DeserializeState, and only when the mode byte has changed.
            if ((byte)state == ConstantTable.GetInt(92108) || (byte)state == ConstantTable.GetInt(92112))
                BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().Hide();
        }

        /// <summary>
        /// Copies clips of two configured animation types onto the main camera animation and the
        /// weapon camera root animation. A clip is skipped when its name is already present, so
        /// calling again adds no duplicates. A null list for a type adds nothing for that camera.
        /// </summary>
        public void OnCameraAnimLoaded()
        {
            Animation anim = GameBase.Cameras.CachedMainCameraAnim;
            AnimListObj obj = ResManage.CameraAnimManager.Instance.GetCameraAnimByType((CameraAnimCsv.AnimType)ConstantTable.GetInt(92116));
            if (obj != null)
            {
                foreach (AnimDef it in obj.animations)
                    if (anim.GetClip(it.name) == null)
                        anim.AddClip(it.animClip, it.name);
            }

            anim = GameBase.Cameras.CachedWeaponCameraRootAnim;
            obj = ResManage.CameraAnimManager.Instance.GetCameraAnimByType((CameraAnimCsv.AnimType)ConstantTable.GetInt(92120));
            if (obj != null)
            {
                foreach (AnimDef it in obj.animations)
                    if (anim.GetClip(it.name) == null)
                        anim.AddClip(it.animClip, it.name);
            }
        }
    }
}
