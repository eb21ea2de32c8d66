/*
 * Drives a two-phase boss: setup finds two bones, builds the action list and missile launchers
 * from scene markers, and starts loading a warning effect, while a leading shield entry keeps the
 * boss invincible. AwakeAction drops that entry, clears other living pawns and starts a loop that
 * summons five helpers per wave. Update switches to the second phase once, when health falls below
 * 33% of its maximum, which also halves the wave interval. MustKill and the launch coroutines fire
 * missiles from each launcher's muzzle at the markers of a drawn group. Cast and laser effects
 * load asynchronously and are removed on death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

namespace GameAI
{
    public partial class BossQueen : AIqueen
    {
        protected const string ShieldAssetName = "wudi02";
        protected const string IDLE = "wudi01";
        private const string JIGUANG = "b:effects/effect_queen.unity3d/Queen_jiguang_01";
        private const string STORM = "b:effects/effect_queen.unity3d/Queen_liuxingyu_01";
        private const string CHUSHENG = "b:effects/effect_queen.unity3d/Queen_chusheng_02";

        /// <summary>
        /// Clip names of the outro, the phase change and the second phase, and the radius in which
        /// a summoned helper's spot is sampled on the NavMesh (set on the prefab).
        /// </summary>
        public string OUTRO;
        public string CHANGE_PHASE;
        public string PHASE_2;
        public float stepDist;

        /// <summary>
        /// Clip names that CurrentAction reads at actionIndex and AdvanceAction cycles through;
        /// entry 0 also serves as the shield flag checked by IsInvincible.
        /// </summary>
        protected List<string> actionList = new List<string>();
        protected int actionIndex = 0;

        /// <summary>
        /// Per-phase buckets of markers by group: group g, counted from 1, sits at index g - 1, so
        /// an array of length maxGroup + 1 covers every zero-based group index up to maxGroup.
        /// </summary>
        private struct TargetPhase
        {
            public List<BossMissileTarget>[] targets;

            public void AddTarget(BossMissileTarget tar, int maxGroup)
            {
                // Created on the first add, so a phase that never receives a marker keeps targets
                // null.
                if (targets == null)
                    targets = new List<BossMissileTarget>[maxGroup + 1];

                if (targets[tar.group - 1] == null)
                    targets[tar.group - 1] = new List<BossMissileTarget>();

                targets[tar.group - 1].Add(tar);
            }
        }

        public BossQueen()
            : base()
        {
            PlayBornAnim = Defines.isTestMode == 1;
        }

        /// <summary>
        /// After BossQueen's own move_to_next_phase the list holds only PHASE_2, so from then on
        /// this returns PHASE_2.
        /// </summary>
        public string CurrentAction { get { return actionList[actionIndex]; } }
        public bool IsBerserkState { get; private set; }

        private Transform laser;
        private Transform camera_look_bone;
        private Transform look_bone;
        private GameObject castEffect;
        private GameObject warnningEffect;
        private Vector3 laserTarget;
        private int phase_count = 0;
        /// <summary>
        /// One entry per marker found at setup, pairing a muzzle with that launcher's targets per
        /// phase and group.
        /// </summary>
        private List<MissileInfo> missileInfo;

        public Transform LaserTransform { get { return laser; } }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.Boss;
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            var table = CSVTableBundle.Load("queen_action");
            // The warning effect's anchor is the bone named in the Container column of this boss's
            // row in the queen_action table.
            var lookBoneName = table[AnimTableID]["Container"];

            // Takes the first match for each name and stops once both are set; OnLoadFinish and
            // OnLaserLoadFinish read these bones, so the model must contain both.
            foreach (var bone in ChildTransforms)
            {
                if (look_bone == null && bone.name == lookBoneName)
                {
                    look_bone = bone;
                    continue;
                }

                if (camera_look_bone == null && bone.name == "머리")
                {
                    camera_look_bone = bone;
                    continue;
                }

                if (look_bone != null && camera_look_bone != null)
                    break;
            }

            playerEntity.actorParams.bossMoveSpeed = 2f;
            playerEntity.actorParams.bossDelayTimeBeforeAtk = 0.5f;
            playerEntity.actorParams.bossExtraAttackDelayTime = 0.1f;
            playerEntity.actorParams.bossNavMeshAgentAcceleration = 4f;

            // The opening list is shield, three idles, then the outro; AwakeAction removes the
            // shield, leaving four entries to cycle.
            actionList.Add(ShieldAssetName);
            actionList.Add(IDLE);
            actionList.Add(IDLE);
            actionList.Add(IDLE);
            actionList.Add(OUTRO);

            _SetupAttackList();
            _LoadEffect();
        }

        protected override void InitializeAnimation(Animation animationcomponent)
        {
            base.InitializeAnimation(animationcomponent);
            // ClampForever holds the phase-change clip on its last frame, while the idle loops on
            // layer 99 so it outranks clips on lower layers.
            animationcomponent[CHANGE_PHASE].wrapMode = WrapMode.ClampForever;
            animationcomponent[IDLE].wrapMode = WrapMode.Loop;

            animationcomponent[IDLE].layer = 99;
            animationcomponent.Play(IDLE);
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            // Closing the cast effect also shows the HP window again.
            CloseCastEffect();
            CloseLaser();
        }

        private void _SetupAttackList()
        {
            missileInfo = new List<MissileInfo>();

            // FindObjectsOfTypeAll also returns inactive objects, which matters because markers
            // stay hidden until a launch activates them.
            var targets = Resources.FindObjectsOfTypeAll(typeof(BossMissileTarget));
            phase_count = 0;

            foreach (BossMissileTarget x in targets)
            {
                // phase_count ends as the highest zero-based group index: groups 1 to 3 give 2.
                if (x.group - 1 > phase_count)
                    phase_count = x.group - 1;

                PlayerInMissileRange trigger = x.gameObject.AddComponent<PlayerInMissileRange>();
            }

            // Indexed by each marker's phase field, so that field must be 0 or 1.
            TargetPhase[] phases = new TargetPhase[2];
            foreach (BossMissileTarget x in targets)
            {
                phases[x.phase].AddTarget(x, phase_count);
            }

            // Every marker, whatever its phase, also becomes one launcher; the order of this loop
            // decides which n-th group entry each launcher gets.
            foreach (BossMissileTarget x in targets)
            {
                var info = new MissileInfo();
                for (int i = 0; i < x.transform.childCount; i++)
                {
                    var child = x.transform.GetChild(i);
                    // The muzzle is the first child whose name begins with Muzzle_01; the Min
                    // guard keeps Substring in range for shorter names.
                    if (child.name[0] == 'M')
                    {
                        if (child.name.Substring(0, Mathf.Min(child.name.Length, "Muzzle_01".Length)) == "Muzzle_01")
                        {
                            info.muzzle = child;
                            break;
                        }
                    }
                }
                info.groupTarget = new List<BossMissileTarget>[2];
                for (int phase = 0; phase < 2; phase++)
                {
                    info.groupTarget[phase] = new List<BossMissileTarget>();
                    // The n-th MissileInfo takes the n-th target of every group in this phase,
                    // holding null for groups that are missing or have too few entries. This throws
                    // if a phase has no targets at all.
                    foreach (var group in phases[phase].targets)
                    {
                        if (group != null && missileInfo.Count < group.Count)
                            info.groupTarget[phase].Add(group[missileInfo.Count]);
                        else
                            info.groupTarget[phase].Add(null);
                    }
                }
                missileInfo.Add(info);
            }
            // Sorting runs after targets are assigned, so it reorders launchers without changing
            // which markers each one holds.
            missileInfo.Sort((a, b) => a.muzzle.name.CompareTo(b.muzzle.name));
        }

        protected virtual void _LoadEffect()
        {
            var arrayPath = new[] { "b:effects/effect_queen.unity3d/Queen_chushengspot_01" };

            // OnLoadFinish runs when the download completes.
            ResKit.ObjCache.StartDownload(arrayPath, OnLoadFinish, null);
        }

        private void OnLoadFinish()
        {
            var obj = ResKit.ObjCache.GetObj("b:effects/effect_queen.unity3d/Queen_chushengspot_01");
            if (obj != null)
            {
                warnningEffect = (GameObject)Instantiate(obj);
                // The pose is copied once and the effect has no parent, so it does not follow the
                // bone afterwards.
                warnningEffect.transform.position = look_bone.position;
                warnningEffect.transform.rotation = look_bone.rotation;
            }
        }

        /// <summary>
        /// Removing the shield entry lets IsInvincible fall through to the base check and shifts
        /// the remaining entries down by one while actionIndex stays put. Each call starts another
        /// ActionLoop.
        /// </summary>
        public void AwakeAction()
        {
            PlayAnim(CHANGE_PHASE);

            actionList.Remove(ShieldAssetName);

            DestroyImmediate(warnningEffect);

            var pawns = GameLevel.AllObjects<AIPawn>();
            foreach (var p in pawns)
            {
                if (p != null)
                {
                    // The boss itself and pawns that are already dead are skipped.
                    if (p.Dead == false && !(p is BossQueen))
                    {
                        p.KilledBySystem(AttackerType.SYSTEM);
                    }
                }
            }
            GameLevel.GetSwitchCenter().SimpleEventHost.InjectSimpleEvent<GameBase.WorldBossSkillEvent>(GameBase.WorldBossSkillEvent.EventAction.Start);
            StartCoroutine(ActionLoop());
        }

        public override bool IsInvincible()
        {
            if (actionList.Count > 0)
            {
                // Only the first entry counts, so once AwakeAction or move_to_next_phase removes
                // the shield, the base check decides.
                if (actionList[0] == ShieldAssetName)
                    return true;
            }
            return base.IsInvincible();
        }

        public void AdvanceAction()
        {
            // Wraps past the last entry: with four entries, index 3 advances to 0, and with the
            // single PHASE_2 entry the index stays 0. An empty list makes the modulo throw.
            actionIndex = (actionIndex + 1) % actionList.Count;
        }

        public void PlayAnim(string anim)
        {
            // Writes a request into the shared actor animation state rather than playing the clip
            // directly: a looping clip with a 0.1 s cross-fade and the previous behaviour type
            // cleared.
            playerEntity.actorParams.curAnimStates.behaviourFlag = true;
            playerEntity.actorParams.curAnimStates.behaviourType = anim;
            playerEntity.actorParams.curAnimStates.crossFadeSec = 0.1f;
            playerEntity.actorParams.curAnimStates.lastBehaviorType = string.Empty;
            playerEntity.actorParams.curAnimStates.loop = true;

            playerEntity.Status.SetState(StatId.Stat21, false);
        }

        protected virtual void move_to_next_phase()
        {
            PlayAnim(CHANGE_PHASE);
            // The index is reset along with the list, so CurrentAction cannot index past the new
            // single entry.
            actionIndex = 0;
            actionList.Clear();
            actionList.Add(PHASE_2);
        }

        protected IEnumerator ActionLoop()
        {
            List<Vector3> prePos;
            yield return new WaitForSeconds(0.01f);
            while (!Dead)
            {
                // Rebuilt each wave, so the five helpers of one wave keep apart from each other
                // but not from helpers of earlier waves.
                prePos = new List<Vector3>();
                summonJiujilo(3504, prePos);
                summonJiujilo(3505, prePos);
                summonJiujilo(3506, prePos);
                summonJiujilo(3507, prePos);
                summonJiujilo(3508, prePos);
                float delay;
                // The wave interval drops from 6 s to 3 s once Update has set the berserk state.
                if (IsBerserkState)
                    delay = 3f;
                else
                    delay = 6f;
                yield return new WaitForSeconds(delay);
            }
            yield break;
        }

        void summonJiujilo(int id, List<Vector3> prePos)
        {
            Vector3 pos = Position;
            Vector3 forward = Transform.forward;
            // Up to ten tries: the transform is spun by a random angle only to read a forward
            // vector, then restored. The spot 1.5 units ahead is snapped to the NavMesh within
            // stepDist, and a try succeeds when no earlier spot of this wave lies within 1 unit.
            for (var i = 0; i < 10; ++i)
            {
                Transform.Rotate(Transform.up, UnityEngine.Random.Range(-180f, 180f));
                pos = Position + Transform.forward * 1.5f;
                Transform.forward = forward;
                NavMeshHit outHit;
                if (NavMesh.SamplePosition(pos, out outHit, stepDist, NavAgent.walkableMask))
                {
                    pos = outHit.position;
                    if (!prePos.Exists((Vector3 p) => { return Vector3.Distance(p, pos) < 1.0f; }))
                    {
                        break;
                    }
                }
            }
            // After ten failed tries, pos is the last candidate, snapped or not, and it is still
            // recorded and used.
            prePos.Add(pos);
            var createData = new NpcSpawnData(id, pos, Rotation);
            createData.OutlandStepId = SpawnData.OutlandStepId;

            // An exception from creation, from the cast to BossQueenElectricBall or from
            // registration is caught and logged, so the wave goes on.
            try
            {
                var pawn = AIPawn.CreateBot(createData, GameLevel);
                if (pawn != null)
                {
                    Vector3 newDir = (pos - Position).normalized;
                    // y is overwritten after normalizing, so the helper faces away from the boss
                    // and also tilts downward.
                    newDir.y = -0.5f;
                    pawn.Transform.forward = newDir;
                    ((BossQueenElectricBall)pawn).Queen = this;
                    GameLevel.GetSwitchCenter().NpcSpawnPointHost.InjectAiDivision(pawn, this);
                }
            }
            catch (System.Exception)
            {
                Debug.LogError("Can't spawn apawn");
            }
        }

        public void Update()
        {
            base.Update();

            if (IsBerserkState == false)
            {
                // With MaxHealth 1000, the switch fires once Health drops below 330; the flag
                // keeps it from repeating.
                if (Health < MaxHealth * 0.33f)
                {
                    move_to_next_phase();
                    IsBerserkState = true;
                }
            }
        }

        public void OpenCastEffect()
        {
            var arrayPath = new[] { JIGUANG };

            ResKit.ObjCache.StartDownload(arrayPath, OnCastEffectLoadFinish, null);
            // The HP window is hidden at once; CloseCastEffect shows it again even if the effect
            // never arrived.
            BehaviourLocator<HPWindow, UISystem.HPBhvr>.GetInstance().SetVisible(false);
        }

        private void OnCastEffectLoadFinish()
        {
            var obj = ResKit.ObjCache.GetObj(JIGUANG);
            if (obj != null)
            {
                castEffect = (GameObject)Instantiate(obj);
                castEffect.transform.position = Position;
            }
        }

        public void CloseCastEffect()
        {
            if (castEffect != null)
            {
                DestroyImmediate(castEffect);
                // Cleared after destroying, so a later close only shows the HP window again.
                castEffect = null;
            }
            BehaviourLocator<HPWindow, UISystem.HPBhvr>.GetInstance().SetVisible(true);
        }

        public void OpenLaser(Vector3 targetPos)
        {
            // Stored for OnLaserLoadFinish, which aims the laser once the asset has loaded.
            laserTarget = targetPos;
            var arrayPath = new[] { STORM };

            ResKit.ObjCache.StartDownload(arrayPath, OnLaserLoadFinish, null);
        }

        private void OnLaserLoadFinish()
        {
            var obj = ResKit.ObjCache.GetObj(STORM);
            if (obj != null)
            {
                var bone = camera_look_bone;
                // The local laser shadows the field; the field is set below so that CloseLaser and
                // LaserTransform can see it.
                var laser = (GameObject)Instantiate(obj);
                laser.transform.position = bone.position;
                laser.transform.rotation = bone.rotation;
                // Parented to the bone so the laser follows it; forward is set after parenting so
                // it aims from the bone's position at the stored target.
                laser.transform.parent = bone;

                this.laser = laser.transform;
                this.laser.forward = (laserTarget - this.laser.position).normalized;
            }
        }

        public void CloseLaser()
        {
            if (laser != null)
            {
                DestroyImmediate(laser.gameObject);
                laser = null;
            }
        }

        public IEnumerator MustKill()
        {
            // Only phase index 1, the second set of group lists, is used here.
            int phase = 1;
            int group = 1;
            while (true)
            {
                // Integer Random.Range excludes the top, so this draws 0 to phase_count:
                // phase_count 2 gives 0, 1 or 2.
                group = Random.Range(0, phase_count + 1);

                bool isHaveValidTarget = false;
                // A draw counts only if some launcher holds an active marker for that group;
                // otherwise the coroutine waits a frame and draws again.
                foreach (var x in missileInfo)
                {
                    if (x.groupTarget != null)
                    {
                        if (x.groupTarget[phase] != null)
                        {
                            // Launchers with fewer group entries than the drawn index are skipped.
                            if (group < x.groupTarget[phase].Count && x.groupTarget[phase][group] != null)
                            {
                                if (x.groupTarget[phase][group].gameObject.activeSelf)
                                {
                                    isHaveValidTarget = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (isHaveValidTarget)
                    break;

                yield return null;
            }

            // The chosen group then stays fixed, and a volley starts every 0.5 s until the
            // coroutine is stopped.
            while (true)
            {
                StartCoroutine(_onAttackEach(phase, group));

                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// One attack: every launcher that has a target in the group launches a missile at it.
        /// </summary>
        IEnumerator _onAttackEach(int phase, int group)
        {
            foreach (var info in missileInfo)
            {
                if (info.groupTarget != null && info.groupTarget[phase] != null && info.groupTarget[phase][group] != null)
                {
                    // Each launch runs as its own coroutine, so this coroutine finishes in a
                    // single step.
                    StartCoroutine(_launchMissile(info, phase, group));
                }
            }
            yield break;
        }

        IEnumerator _launchMissile(MissileInfo info, int phase, int group)
        {
            // The marker is shown first and the missile follows 0.1 s later; the storm hides the
            // marker again when destroyed.
            info.groupTarget[phase][group].gameObject.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            var storm = GameLevel.InstantiateActor<BossQueenStorm>(this, info.muzzle.position, info.muzzle.rotation);
            float radius = info.groupTarget[phase][group].radius;

            // Must be set before SetParams, which reads the marker's position to build the path;
            // there the marker's position replaces the boss position passed as dest, and the final
            // 1 sets a one-second flight.
            storm.MissileTarget = info.groupTarget[phase][group];
            storm.SetParams(playerEntity.GetAtk(), radius,
                    Position, 1002, 1);
        }

        /// <summary>
        /// A value type, but its fields are references, so copies share the same muzzle and target
        /// lists.
        /// </summary>
        struct MissileInfo
        {
            public Transform muzzle;
            public List<BossMissileTarget>[] groupTarget;
        }
    }
}
