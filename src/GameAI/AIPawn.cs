/*
 * Runs an npc pawn from spawn to removal. CreateBot or one of the fixed-template factories adds
 * the actor and calls InitializeAI. InitializeAI reads the npc_template row, then starts an asset
 * download whose callback, OnAssetsLoaded, builds the mesh, animation, weapon and health, and
 * plays the born clip. TakeDamage lowers health, awards damage score and, on a kill, runs either
 * the final-shot effect or FinishDeath. OnDeath schedules DestroyTime, Update acts on it, and
 * Destroy may first hand off to a dissolve effect that calls Destroy again. Update also re-enables
 * off-mesh links whose delay has passed and holds a frozen bone's yaw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ResKit;
using LocalGame.Event;
using CSVData;
using GameBase;
using GamePlayTarget;
using GameWeapon;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// Subclasses change behaviour through the virtual hooks (InitProperty, ApplyBrainTuning,
    /// GetMonsterPropertyTypes, ShouldDissolveOnDeath, ApplySystemKill and others) rather than by
    /// replacing the load and death sequence.
    /// </summary>
    public class AIPawn : PawnBase
    {
        /// <summary>
        /// The protect interval the melee npcs tune their brain with; the same as the default that
        /// ApplyBrainTuning gives every npc.
        /// </summary>
        protected const float NpcProtectInterval = 1f;
        /// <summary>
        /// Null until InitializeAI accepts a template id. LoadNpcTemplateData, ResetHealth and
        /// Update's clone respawn all read it through SpawnData.
        /// </summary>
        protected NpcSpawnData NpcData = null;
        /// <summary>
        /// Bounds for DropCostScore, read from drop_cost_min and drop_cost_max.
        /// </summary>
        protected int DropCostMin;
        protected int DropCostMax;
        /// <summary>
        /// Time.time at which Update destroys the pawn. -1 means none is scheduled, and 0 means it
        /// has already run; only values above zero are acted on.
        /// </summary>
        protected float DestroyTime = -1.0f;
        private bool isClone = false;
        protected int AnimTable = 0;
        protected float EyeHeight;
        /// <summary>
        /// Damage multipliers indexed by HitBoxPos. They stay 0 until LoadNpcTemplateData fills
        /// each entry, with a default of 1 when a column is missing.
        /// </summary>
        private float[] hitBoxDamageRates = new float[(int)HitBoxPos.Num];
        protected string MeshPath = string.Empty;
        protected string AnimPath = string.Empty;
        protected float WalkAnimDistance = 0.15f;
        /// <summary>
        /// Scales BaseSpeed in GetWalkSpeed; at its default of 1 the walk speed equals BaseSpeed.
        /// </summary>
        protected float has = 1f;
        protected string SpawnEffectPath = string.Empty;
        protected string DeathEffectPath = string.Empty;
        protected GameObject SpawnEffectObject = null;
        protected GameObject DeathEffectObject = null;
        protected bool MonsterFlag;
        protected bool CanKillBySystemFlag;
        protected bool CauseProtectFlag = false;
        /// <summary>
        /// CurDamage carries damage not yet converted into score. Each whole DeltaDamage in it is
        /// worth ScorePerDelta points in TakeDamage.
        /// </summary>
        public float CurDamage = 0;
        public float DeltaDamage = 0;
        public int ScorePerDelta = 0;
        protected bool ShowDamageFlash = true;
        protected bool PlayBornAnim = true;
        protected NavMeshAgent NavAgent = null;
        protected Transform[] ChildTransforms = null;
        protected bool PlayDeathAnimFlag = false;
        /// <summary>
        /// Mesh asset fetched in OnAssetsLoaded, kept so CreateRagdollObject can instantiate a
        /// ragdoll copy. Destroy clears it.
        /// </summary>
        private Object ragdollSource;
        protected GameObject AnimObject;
        protected AnimEventHandler AnimEvents;
        /// <summary>
        /// Links switched off by DelayEnableOffMeshLink, mapped to the realtimeSinceStartup at
        /// which they may be re-activated.
        /// </summary>
        private Dictionary<OffMeshLink, float> disabledLinks;
        /// <summary>
        /// Reused buffer for EnableExpiredLinks. Keys cannot be removed from disabledLinks while
        /// that dictionary is being enumerated.
        /// </summary>
        private List<OffMeshLink> expiredLinks;
        private Transform autoAimPoint;
        /// <summary>
        /// Set only for a pawn killed by the system with no ragdoll. KeepFrozenBoneYaw pins this
        /// bone's local yaw to frozenBoneYaw each frame.
        /// </summary>
        private Transform frozenBone;
        private float frozenBoneYaw;
        protected bool LastShotAllowed = false;
        /// <summary>
        /// Filled as hits arrive; its weapon and trace come from the last non-gadget hit.
        /// HandleDeathPresentation, PlayLastShot and FinishDeath read it after the killing blow.
        /// </summary>
        protected LastDamageData LastDamage = new LastDamageData();
        public LastShotEffect.FinishEvent mLastShotCallback = null;
        private bool isLastAI = false;
        public float mHPHPCoef;
        public float[] mDamageCoefList = new float[(int)DamageType.DMG_NUM];
        protected float[] DamageTable = new float[(int)DamageType.DMG_NUM];
        /// <summary>
        /// Per-injury damage totals, exposed through InjuryDamageList.
        /// </summary>
        private float[] injuryDamages = new float[(int) AIInjuryType.Num];
        /// <summary>
        /// Set when Destroy hands the pawn to AIDeadDissolveEffect. The second Destroy call then
        /// skips the dissolve branch and really destroys.
        /// </summary>
        private bool isDissolving;
        /// <summary>
        /// Countdown that limits UpdateBeginDecScoreTime's line-of-sight check to one every 0.1 s.
        /// </summary>
        private float seeCheckTimer;
        private BossCommon bossCommon = new BossCommon();
        private AIType aiType;
        private float beginDecScoreTime;
        public AIPawnProperty UseProperty
        {
            get { return pawnProperty as AIPawnProperty; }
            set { pawnProperty = value; }
        }
        public AIPawnDynProperty DynProperty
        {
            get { return dynProperty as AIPawnDynProperty; }
        }
        /// <summary>
        /// Creates the AI-specific property objects. UseProperty and DynProperty cast these back,
        /// so a subclass that replaces them with other types gets null from those accessors.
        /// </summary>
        protected override void InitializeProperties()
        {
            pawnProperty = new AIPawnProperty();
            dynProperty = new AIPawnDynProperty();
        }
        public NpcSpawnData SpawnData
        {
            get { return NpcData; }
        }
        public AIType AIType
        {
            get { return aiType; }
            set { aiType = value; }
        }
        /// <summary>
        /// Returns 0 unless 0 &lt;= min &lt;= max. Random.Range with ints excludes the upper bound,
        /// so min 5 and max 10 yield 5 to 9, while equal bounds yield that value.
        /// </summary>
        public int DropCostScore
        {
            get
            {
                if(DropCostMin <= DropCostMax)
                    if (DropCostMin >= 0 && DropCostMax >= 0)
                    {
                        int num = Random.Range(DropCostMin, DropCostMax);
                        return num > 0 ? num : 0;
                    }
               
                return 0;
            }
        }
        public int AnimTableID
        {
            get { return AnimTable; }
        }
        public bool IsMonster
        {
            get { return MonsterFlag; }
        }
        public bool IsCanKillBySystem
        {
            get { return CanKillBySystemFlag; }
        }
        public BossCommon BossCommon
        {
            get { return bossCommon; }
        }
        public bool IsCauseProtect
        {
            get { return CauseProtectFlag; }
        }
        public int NpcId
        {
            get { return UseProperty.TemplateId; }
        }
        /// <summary>
        /// Turns the link off and sets it to return 3 real seconds from now. Calling again for a
        /// link already listed pushes its time back rather than adding a second entry.
        /// </summary>
        public void DelayEnableOffMeshLink(OffMeshLink link)
        {
            if (disabledLinks == null)
                disabledLinks = new Dictionary<OffMeshLink, float>();

            var time = Time.realtimeSinceStartup + 3;
            if (disabledLinks.ContainsKey(link))
                disabledLinks[link] = time;
            else disabledLinks.Add(link, time);
            link.activated = false;
        }
        /// <summary>
        /// Called every frame from Update. Links whose time has passed are collected first, then
        /// re-activated and removed once enumeration ends.
        /// </summary>
        private void EnableExpiredLinks()
        {
            if (disabledLinks != null)
            {
                if (disabledLinks.Count > 0)
                {
                    var time = Time.realtimeSinceStartup;
                    foreach (var item in disabledLinks)
                    {
                        if (item.Value < time)
                        {
                            if (expiredLinks == null)
                                expiredLinks = new List<OffMeshLink>();
                            expiredLinks.Add(item.Key);
                                
                        }
                    }
                    if (expiredLinks != null)
                    {
                        foreach (var remove in expiredLinks)
                        {
                            remove.activated = true;
                            disabledLinks.Remove(remove);
                        }
                        expiredLinks.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Used by FinishDeath so links a dead pawn switched off do not stay off until their timer
        /// runs out.
        /// </summary>
        private void EnableAllLinks()
        {
            if (disabledLinks != null)
            {
                if (disabledLinks.Count > 0)
                {
                    foreach (var item in disabledLinks)
                    {
                        item.Key.activated = true;
                    }
                    disabledLinks.Clear();
                }
            }
        }
        /// <summary>
        /// Re-applies the stored yaw on every Update, keeping x and z as animation or physics leave
        /// them. It does nothing until CreateRagdollObject sets frozenBone.
        /// </summary>
        private void KeepFrozenBoneYaw()
        {
            if (frozenBone != null)
            {
                frozenBone.localEulerAngles = new Vector3(frozenBone.localEulerAngles.x, frozenBoneYaw, frozenBone.localEulerAngles.z);
            }
        }
        /// <summary>
        /// The callback stored here also forces the final-shot route in HandleDeathPresentation. It
        /// is used once and then cleared.
        /// </summary>
        public void SetPerformLastShot(LastShotEffect.FinishEvent callback)
        {
            mLastShotCallback = callback;
        }
        public bool IsLastAI
        {
            set { isLastAI = value; }
        }
        public float HPHPCoef
        {
            get { return mHPHPCoef; }
        }
        public float[] DamageCoefList
        {
            get { return mDamageCoefList; }
        }
        public float[] DamageList
        {
            get { return DamageTable; }
        }
        public virtual float NormalDmg
        {
            get { return DamageTable[(int)DamageType.DMG_NORMAL]; }
        }
        public virtual float SpitDmg
        {
            get { return DamageTable[(int) DamageType.DMG_SPIT]; }
        }
        public virtual float BerserkDmg
        {
            get { return DamageTable[(int) DamageType.DMG_BERSERK]; }
        }
        public virtual float ShootDmg
        {
            get { return DamageTable[(int) DamageType.DMG_SHOOT]; }
        }
        public virtual float RadDmg
        {
            get { return DamageTable[(int)DamageType.DMG_RAD]; }
        }
        public virtual float BurnDmg
        {
            get { return DamageTable[(int)DamageType.DMG_BURN]; }
        }
        public virtual float DmgIdx4
        {
            get { return DamageTable[(int) DamageType.DMG_IDX4]; }
        }
        public float[] InjuryDamageList
        {
            get { return injuryDamages; }
        }
        public bool IsPlayDeathAnim
        {
            get { return PlayDeathAnimFlag; }
        }
        /// <summary>
        /// Without a death animation the pawn always dissolves. With one, bosses still dissolve and
        /// other npcs dissolve only when they have no death effect path.
        /// </summary>
        protected virtual bool ShouldDissolveOnDeath()
        {
            if(PlayDeathAnimFlag)
            {
                if (AIType == AIType.BOSS || AIType == AIType.BOSSPLAYER)
                    return true;
                return DeathEffectPath == string.Empty;
            }
            else
                return true;
        }
        public float BeginDecScoreTime
        {
            get { return beginDecScoreTime; }
            set { beginDecScoreTime = value; }
        }
        /// <summary>
        /// Only active once BeginDecScoreTime has been set above 0. Every 0.1 s it checks line of
        /// sight from the main pawn's centre to this npc's eye and, when visible, moves the time to
        /// now, so it tracks the last moment the npc was seen.
        /// </summary>
        private void UpdateBeginDecScoreTime()
        {
            if (BeginDecScoreTime > 0)
            {
                if (!IsDestroyed)
                {
                    if (PlayerController.TheController.MainPawn != null)
                    {
                        seeCheckTimer -= Time.deltaTime;
                        if (seeCheckTimer <= 0)
                        {
                            seeCheckTimer = 0.1f;
                            var selfpos = PlayerController.TheController.MainPawn.CenterPosition;
                            var enemypos = GetEyePosition();
                            if (EngineUtil.CheckCanSee(GameLevel, selfpos, enemypos - selfpos))
                            {
                                BeginDecScoreTime = Time.realtimeSinceStartup;
                            }
                        }
                    }
                }
            }
        }
        public override void Initialize()
        {
            base.Initialize();

            // Each AI pawn gets its own Entity2. InitializeAnimation later binds it to the
            // animation and behaviour.
            playerEntity = new Entity2();
        }
        /// <summary>
        /// Runs twice for a dissolving death. The first call adds AIDeadDissolveEffect with Destroy
        /// as its completion callback and returns. The second call, with isDissolving set, falls
        /// through to the real teardown. During a level reset the dissolve is skipped.
        /// </summary>
        public override void Destroy()
        {
            if(!isDissolving)
            {
                if (!GameLevel.IsResetting)
                {
                    if (Dead)
                    {
                        if (ShouldDissolveOnDeath() || IsPlayDeathAnim || playerEntity.IsKilledBySystem())
                        {
                            isDissolving = true;
                            AIDeadDissolveEffect dissolve = gameObject.AddComponent<AIDeadDissolveEffect>();
                            dissolve.BeginEffect(this.Destroy);
                            return;
                        }
                    }
                }
            }
            // Listeners hear about the destruction before base.Destroy runs. The monster count is
            // kept at zero or above, matching the increment in InitializeAI.
            GameFlow.GetEventCenter().Trigger<OnDestroyAI>(this);
            if(IsMonster)
            {
                GameLevel.MonsterCount = GameLevel.MonsterCount - 1;
                if(GameLevel.MonsterCount < 0)
                {
                    GameLevel.MonsterCount = 0;
                }
            }
            base.Destroy();
            DeathEffectObject = null;
            SpawnEffectPath = null;
            ragdollSource = null;
        }
        /// <summary>
        /// An unknown template id is logged and the call returns with NpcData unset and no assets
        /// requested.
        /// </summary>
        public virtual void InitializeAI(NpcSpawnData data)
        {
            if (NPCTemplate.Instance.GetNpcById(data.NpcId) == null)
            {
                Debug.LogError("Failed to load npc data,npcid = " + data.NpcId);
                return;
            }

            // NpcData and TemplateId must be set before LoadNpcTemplateData, which reads NpcId and
            // SpawnData.HPpercent.
            NpcData = data;
            UseProperty.TemplateId = data.NpcId;

            LoadNpcTemplateData();
            // Counted only after the template says the npc is a monster; Destroy takes it off
            // again.
            if(IsMonster)
            {
                GameLevel.MonsterCount = GameLevel.MonsterCount + 1;
            }
        }
        /// <summary>
        /// Copies the template row into fields and properties, then requests the assets. The rest
        /// of setup continues in OnAssetsLoaded once the download completes.
        /// </summary>
        protected virtual void LoadNpcTemplateData()
        {
            CSVTable nt_table = CSVTableBundle.Load("npc_template");
            CSVTable at_table = CSVTableBundle.Load("animation_table");
            CSVTable nspt_table = CSVTableBundle.Load("npc_spawn_particle");

            // An anim_id of 0 leaves AnimPath empty and WalkAnimDistance at 0.15, and
            // CollectPreloadPaths then skips the animation.
            AnimTable = CastUtil.ParseInt(nt_table[this.NpcId]["anim_id"], 0);
            if(AnimTable != 0)
            {
                AnimPath = at_table[AnimTable]["anim_skeleton_path"];
                WalkAnimDistance = CastUtil.ParseFloat(at_table[AnimTable]["WillNotWriteCsv"], 0.15f);
            }
            EyeHeight = CastUtil.ParseFloat(nt_table[this.NpcId]["height"], 1.8f);

            // The particle_appear row in npc_spawn_particle supplies MeshPath, the body later
            // built and used as the ragdoll source.
            int particleId = CastUtil.ParseInt(nt_table[this.NpcId]["particle_appear"], 0);
            if(particleId != 0)
            {
                MeshPath = nspt_table[particleId]["SourcePath"];
            }

            // Columns parsed without a default fall back to whatever CastUtil returns for a
            // missing or bad value.
            bodyRadius = CastUtil.ParseFloat(nt_table[this.NpcId]["radius"], 0.5f);
            this.AIType = (AIType)CastUtil.ParseInt(nt_table[this.NpcId]["aitype_id"]);
            isClone = CastUtil.ParseInt(nt_table[this.NpcId]["is_clone"]) == 1;
            MonsterFlag = CastUtil.ParseInt(nt_table[this.NpcId]["is_ferus"]) == 1;
            CanKillBySystemFlag = CastUtil.ParseInt(nt_table[this.NpcId]["can_killed_by_system"]) == 1;
            isRagdollMode = CastUtil.ParseInt(nt_table[this.NpcId]["enable_rotate"]) == 1;
            texType = (TextureType)CastUtil.ParseInt(nt_table[this.NpcId]["chips_id"]);
            mWalkSoundParam = CastUtil.ParseFloat(nt_table[this.NpcId]["pace_interval"]);
            DeathEffectPath = nt_table[this.NpcId]["WillNotWriteCsv"];
            SpawnEffectPath = nt_table[this.NpcId]["WillNotWriteCsv2"];
            NickNameKey = nt_table[this.NpcId]["DisplayName"];

            UseProperty.BaseSpeed = CastUtil.ParseFloat(nt_table[this.NpcId]["speed_run"]);
            UseProperty.SoundGroupId = CastUtil.ParseInt(nt_table[this.NpcId]["sound_resource_group"]);
            UseProperty.EffectGroupId = CastUtil.ParseInt(nt_table[this.NpcId]["effect_reource_group"]);
            UseProperty.MaxHp = CastUtil.ParseInt(nt_table[this.NpcId]["hp"]);
            // HPpercent is clamped to 0..1, so 0.5 with hp 200 gives 100 health here. ResetHealth
            // in OnAssetsLoaded later takes the same share of MaxHealth.
            float percent = Mathf.Clamp01(SpawnData.HPpercent);
            Health = UseProperty.MaxHp * percent;
            UseProperty.Armor = CastUtil.ParseFloat(nt_table[this.NpcId]["armor"]);
            Team = ECampIndex.NPC;
            CauseProtectFlag = CastUtil.ParseInt(nt_table[this.NpcId]["is_shield"]) == 1;
            PickupDropRate = CastUtil.ParseInt(nt_table[this.NpcId]["drop_rate"]);
            PickupDropGroupId = CastUtil.ParseInt(nt_table[this.NpcId]["pickup_group_id"]);
            DropCostMin = CastUtil.ParseInt(nt_table[this.NpcId]["drop_cost_min"]);
            DropCostMax = CastUtil.ParseInt(nt_table[this.NpcId]["drop_cost_max"]);

            // Hit boxes are read through TemplateId, which equals NpcId. A missing scale column
            // leaves that box at 1.
            hitBoxDamageRates[(int)HitBoxPos.Head] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["headbox_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.Body] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["bodybox_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.LeftArm] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["armboxleft_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.RightArm] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["armboxright_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.LeftLeg] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["legboxleft_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.RightLeg] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["legboxright_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.FlyLine] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["flyline_scale"], 1f);
            hitBoxDamageRates[(int) HitBoxPos.BigBody] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["bigbodybox_scale"], 1f);
            hitBoxDamageRates[(int)HitBoxPos.BossWeakBloodBladder] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["bossweakbloodbladder_scale"], 1f);
            hitBoxDamageRates[(int) HitBoxPos.LaserPointer] = CastUtil.ParseFloat(nt_table[UseProperty.TemplateId]["bossweakbloodbladder_scale"], 1f);
            // Runs after every template value is set, so a subclass override can overwrite them
            // before the paths are gathered.
            InitProperty();
            List<string> names = new List<string>();
            CollectPreloadPaths(names);
            // OnAssetsLoaded is the download's completion callback; no mesh, animation or weapon
            // exists until it runs.
            ObjCache.StartDownload(names.ToArray(), OnAssetsLoaded, null, ObjCache.CacheType.Normal, ABContainer.GetABPathType(ResGroup.Default), true);
        }
        /// <summary>
        /// Lets a pawn whose stats come from elsewhere than the template (mercenaries, enemy
        /// players) set them once the template row has been read; the template's stay otherwise.
        /// </summary>
        protected virtual void InitProperty()
        {
        }
        /// <summary>
        /// Only non-empty paths are requested. Subclasses can append their own before the download
        /// starts.
        /// </summary>
        protected virtual void CollectPreloadPaths(List<string> paths)
        {
            if (MeshPath != string.Empty)
            {
                paths.Add(MeshPath);
            }
            if (AnimPath != string.Empty)
            {
                paths.Add(AnimPath);
            }
            if (DeathEffectPath != string.Empty)
            {
                paths.Add(DeathEffectPath);
            }
            if (SpawnEffectPath != string.Empty)
            {
                paths.Add(SpawnEffectPath);
            }
        }
        /// <summary>
        /// The this == null check relies on Unity's overloaded equality, which reports a destroyed
        /// component as null. It stops setup on a pawn removed before its download finished.
        /// </summary>
        protected virtual void OnAssetsLoaded()
        {
            if (this == null)
            {
                return;
            }
            if (DeathEffectPath != string.Empty)
            {
                DeathEffectObject = ObjCache.GetObj(DeathEffectPath) as GameObject;
            }
            if (SpawnEffectPath != string.Empty)
            {
                SpawnEffectObject = ObjCache.GetObj(SpawnEffectPath) as GameObject;
                // The spawn effect is placed at the pawn but with the effect prefab's own
                // rotation.
                Component component = GameLevel.SpawnComponent(typeof(AIAutoDestroyEffect), SpawnEffectObject, base.transform.position, SpawnEffectObject.transform.rotation);
            }
            ragdollSource = ObjCache.GetObj(MeshPath);
            // The animation skeleton and the MeshPath body are combined under the pawn. The
            // returned Animation's object becomes AnimObject and carries the ragdoll setup and
            // event handler.
            Animation animation = EngineUtil.CreateAnimAndMesh(base.gameObject.transform, ObjCache.GetObj(AnimPath), ragdollSource);
            SetupRagdoll(animation.gameObject);
            AnimObject = animation.gameObject;
            EngineUtil.ChangeLayer(base.gameObject, 26);
            animation.gameObject.AddComponent<ShakeCameraEffect>();
            AnimEvents = animation.gameObject.GetComponent<AnimEventHandler>();
            // An existing AnimEventHandler on the model is reused, otherwise one is added. Either
            // way it is tagged as AI, third-person, with the npc's sound and effect groups.
            if (AnimEvents == null)
            {
                AnimEvents = animation.gameObject.AddComponent<AnimEventHandler>();
            }
            if (AnimEvents != null)
            {
                AnimEvents.OwnerType = AnimEventHandler.HandlerOwnerType.AI;
                AnimEvents.FirstView = false;
                AnimEvents.PlayerSoundGroupId = UseProperty.SoundGroupId;
                AnimEvents.PlayerEffectGroupId = UseProperty.EffectGroupId;
            }
            // Cached before InitializeAnimation, which searches these transforms for the head
            // bone.
            ChildTransforms = gameObject.GetComponentsInChildren<Transform>();
            InitializeAnimation(animation);
            // The weapon is equipped before ApplyMonsterStrength so both see a complete pawn.
            // ResetHealth follows strength, so the HPpercent share is taken of MaxHealth as it
            // stands after strength is applied.
            SpawnStartingWeapon();
            ApplyMonsterStrength();
            ResetHealth();
            StartBornAnimCoroutine(animation);
            GameFlow.GetEventCenter().Trigger<OnSpawnAI>(this);
        }
        /// <summary>
        /// Reads per-npc coefficients, configures the NavMeshAgent, finds the head and auto-aim
        /// points, then binds playerEntity to the animation and tunes its behaviour.
        /// </summary>
        protected virtual void InitializeAnimation(Animation anim)
        {
            CSVTable nt_table = CSVTableBundle.Load("npc_template");
            CSVTable at_table = CSVTableBundle.Load("animation_table");
            mHPHPCoef = CastUtil.ParseFloat(nt_table[this.NpcId]["free_hp"], 1f);
            // One coefficient per DamageType, read from columns named by index: free_dmg_0,
            // free_dmg_1 and so on up to DMG_NUM minus one, each defaulting to 1.
            for (int i = (int)DamageType.DMG_NORMAL; i < (int)DamageType.DMG_NUM; ++i)
            {
                mDamageCoefList[i] = CastUtil.ParseFloat(nt_table[this.NpcId]["free_dmg_" + i.ToString()], 1f);
            }
            LastShotAllowed = CastUtil.ParseInt(nt_table[this.NpcId]["IgnoreRotation"]) == 1;
            // An empty value in this animation_table column means the npc has a death animation,
            // which sets PlayDeathAnimFlag.
            PlayDeathAnimFlag = string.IsNullOrEmpty(at_table[this.AnimTableID]["WillNotWriteCsv"]);
            NavAgent = this.gameObject.GetComponent<NavMeshAgent>();
            if (NavAgent != null)
            {
                // The near-instant acceleration of 999 lets the agent reach its speed at once. It
                // uses the template height, the body radius and the level's monster navmesh mask.
                NavAgent.acceleration = 999f;
                NavAgent.autoRepath = true;
                NavAgent.autoBraking = true;
                NavAgent.autoTraverseOffMeshLink = true;
                NavAgent.height = CastUtil.ParseFloat(nt_table[this.NpcId]["height"]);
                NavAgent.radius = bodyRadius;
                NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.MonsterMask);
            }
            // The first transform named as GetHeadBoneName returns becomes namePosition. If none
            // matches, namePosition keeps its previous value.
            Transform[] joints = ChildTransforms;
            foreach (Transform t in joints)
            {
                if (t.name == GetHeadBoneName())
                {
                    namePosition = t;
                    break;
                }
            }
            HitBoxFlag[] hbfs = this.gameObject.GetComponentsInChildren<HitBoxFlag>();
            foreach (HitBoxFlag item in hbfs)
            {
                if (item.Pos == HitBoxPos.AutoAimPos)
                {
                    autoAimPoint = item.transform;
                    break;
                }
            }
            // Walk and run use the same animation distance. Init must run before ApplyBrainTuning
            // and the turn speed, which write into playerEntity.Behavior.
            playerEntity.WalkAnimDist = WalkAnimDistance;
            playerEntity.RunAnimDist = WalkAnimDistance;
            playerEntity.Init(this, anim, GetMoveMode());
            ApplyBrainTuning();
            // Overrides the turn speed after ApplyBrainTuning; a missing speed_turn column gives
            // 180.
            playerEntity.Behavior.Turning.TurnSpeed = CastUtil.ParseFloat(nt_table[this.NpcId]["speed_turn"], 180f);
            anim.cullingType = AnimationCullingType.BasedOnClipBounds;

            PlatformVisualLevel.Init(this.gameObject);
        }
        /// <summary>
        /// Fixed behaviour defaults for every npc; only the run speed comes from the template's
        /// BaseSpeed. Subclasses override this to change the values.
        /// </summary>
        protected virtual void ApplyBrainTuning()
        {
            this.playerEntity.Behavior.edn.Param1 = 0.5f;
            this.playerEntity.Behavior.edn.Param2 = 0.5f;
            this.playerEntity.Behavior.edn.Param3 = 0.8f;
            this.playerEntity.Behavior.edn.Param4 = 1f;
            this.playerEntity.Behavior.edn.Param5 = 0.3f;
            this.playerEntity.Behavior.edn.Param6 = 0.8f;
            this.playerEntity.Behavior.edn.Param7 = 0.8f;
            this.playerEntity.Behavior.edw.ehd = -3f;
            this.playerEntity.Behavior.edw.ehe = -3f;
            this.playerEntity.Behavior.edw.ehf = -2.5f;
            this.playerEntity.Behavior.edw.ehg = 0f;
            this.playerEntity.Behavior.edw.ehh = 2.5f;
            this.playerEntity.Behavior.edw.ehi = 3f;
            this.playerEntity.Behavior.edw.ehj = 3f;
            this.playerEntity.Behavior.edw.ehk = -3f;
            this.playerEntity.Behavior.edw.ehl = -3f;
            this.playerEntity.Behavior.edw.ehm = -2.5f;
            this.playerEntity.Behavior.edw.ehn = 0f;
            this.playerEntity.Behavior.edw.eho = 2.5f;
            this.playerEntity.Behavior.edw.ehp = 3f;
            this.playerEntity.Behavior.edj = 0f;
            this.playerEntity.Behavior.edm = 0f;
            this.playerEntity.Behavior.edr = 0.3f;
            this.playerEntity.Behavior.edx = -0.8f;
            this.playerEntity.Behavior.eex = -0.15f;
            this.playerEntity.Behavior.eey = 1f;
            this.playerEntity.Behavior.eez = 1f;
            this.playerEntity.Behavior.AttackRange = 0.15f;
            this.playerEntity.Behavior.efc = 0.12f;
            this.playerEntity.Behavior.Speeds.RunSpeed = this.UseProperty.BaseSpeed;
            this.playerEntity.Behavior.efd = 0f;
        }
        /// <summary>
        /// A weapon_id of 0 or below leaves the pawn unarmed. Otherwise a Weapon actor is spawned
        /// at the pawn, given a generated NPC-owned item, configured and equipped, and the
        /// animation events learn its id.
        /// </summary>
        protected virtual void SpawnStartingWeapon()
        {
            CSVTable nt_table = CSVTableBundle.Load("npc_template");
            int weaponId = CastUtil.ParseInt(nt_table[this.NpcId]["weapon_id"]);
            if (weaponId > 0)
            {
                Weapon weapon = GameLevel.Spawn<Weapon>(this, base.transform.position, base.transform.rotation, false, null);
                weapon.Instigator = this;
                weapon.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon>(weaponId, 0, ItemOwnerType.NPC, 0U);
                weapon.LoadConfig();
                base.ChangeWeapon(weapon, true, false);
                if (AnimEvents != null)
                {
                    AnimEvents.SetWeaponInfo(weaponId, 2);
                }
            }
        }
        /// <summary>
        /// Applies the level's monster strength once per listed property type; a null or empty list
        /// changes nothing.
        /// </summary>
        protected virtual void ApplyMonsterStrength()
        {
            StrengthBase.MosterPropertyType[] propertyTypes = GetMonsterPropertyTypes();
            if(propertyTypes != null)
            {
                if(propertyTypes.Length > 0)
                {
                    foreach(StrengthBase.MosterPropertyType mosterPropertyType in propertyTypes)
                    {
                        GameLevel.GetGamePlay().MonsterStrength.ApplyMonsterStrength(this, mosterPropertyType);
                    }
                }
            }
        }
        /// <summary>
        /// Resets to the clamped HPpercent share of MaxHealth, for example 0.25 of 400 gives 100.
        /// </summary>
        protected void ResetHealth()
        {
            Health = MaxHealth * Mathf.Clamp01(SpawnData.HPpercent);
        }
        /// <summary>
        /// By default only Health and AttackSpeed are scaled; subclasses return other sets.
        /// </summary>
        protected virtual StrengthBase.MosterPropertyType[] GetMonsterPropertyTypes()
        {
            return new StrengthBase.MosterPropertyType[2] { 
                StrengthBase.MosterPropertyType.Health,
                StrengthBase.MosterPropertyType.AttackSpeed
            };
        }
        /// <summary>
        /// With PlayBornAnim off the routine ends at once and leaves the nav agent as it is.
        /// Otherwise the born clip holds its last frame on layer 9 while navigation is off, and the
        /// end check is polled every 0.1 s.
        /// </summary>
        private IEnumerator BornAnimRoutine(Animation anim)
        {
            if (anim != null)
            {

                if (PlayBornAnim)
                {
                    if (anim.GetClip("Take 001") != null)
                    {
                        anim["Take 001"].layer = 9;
                        anim["Take 001"].wrapMode = WrapMode.ClampForever;
                        anim.Play("Take 001");
                    }
                    if (NavAgent != null)
                        NavAgent.enabled = false;
                    float bornStartTime = Time.time;
                    while(!IsBornAnimEnd(anim, bornStartTime))
                    {
                        yield return new WaitForSeconds(0.1f);
                    }

                    // Navigation comes back only once IsBornAnimEnd is true, and then
                    // OnBornAnimFinished runs. StopAllCoroutines in OnDeath ends this loop early.
                    if (NavAgent != null)
                        NavAgent.enabled = true;
                    OnBornAnimFinished();
                }
                
            }
        }
        protected virtual void StartBornAnimCoroutine(Animation anim)
        {
            base.StartCoroutine(BornAnimRoutine(anim));
        }
        protected virtual void OnBornAnimFinished()
        {
        }
        /// <summary>
        /// True only when the born clip is playing and at least one second has passed since
        /// playTime.
        /// </summary>
        public virtual bool IsBornAnimEnd(Animation anim, float playTime)
        {
            return !(!anim.IsPlaying("Take 001") || Time.time - playTime < 1f);
        }
        /// <summary>
        /// Order matters here. Vision, frozen bone and links update first, then the scheduled
        /// destruction runs. For a clone, a fresh bot is created from the same spawn data with
        /// InitParam reset to 0 before this one is destroyed, and DestroyTime drops to 0 so it runs
        /// once.
        /// </summary>
        public void Update()
        {
            base.Update();
            UpdateBeginDecScoreTime();
            KeepFrozenBoneYaw();
            EnableExpiredLinks();
            if (DestroyTime > 0f)
            {
                if (Time.time >= DestroyTime)
                {
                    if (isClone)
                    {
                        SpawnData.InitParam = 0;
                        AIPawn.CreateBot(SpawnData, GameLevel);
                    }
                    Destroy();
                    DestroyTime = 0f;
                }
            }
        }
        /// <summary>
        /// Once the outland is passed, the base late update stops running for every npc.
        /// </summary>
        public void LateUpdate()
        {
            if (GameLevel.GetGamePlay().OutlandInfo.IsPassed)
                return;
            base.LateUpdate();
        }
        protected virtual ItemKind GetMoveMode()
        {
            return ItemKind.NORMAL;
        }
        /// <summary>
        /// An index outside the table is logged and treated as a rate of 1, so such a hit is
        /// neither boosted nor reduced.
        /// </summary>
        public override float GetHitBoxDamageRate(HitBoxPos hitBox)
        {
            int i = (int) hitBox;
            if(i >= 0 && i < hitBoxDamageRates.Length)
            {
                return hitBoxDamageRates[(int)hitBox];
            }
            else
            {
                Debug.LogError("DevAlex：" + hitBox + "is not defined in" + GetType() + " class. Please check npc table, its npc id is " + NpcId);
            }
            return 1f;
        }
        protected float GetWalkSpeed()
        {
            return UseProperty.BaseSpeed * has;
        }
        public override AnimEventHandler GetAnimEventHandler()
        {
            return AnimEvents;
        }
        public override Vector3 HeadNamePosition
        {
            get
            {
                return GetEyePosition() + new Vector3(0.0f, 0.2f, 0.0f);
            }
        }
        /// <summary>
        /// Places the eye five sixths of the way up EyeHeight: height 1.8 gives 1.5 above the
        /// pivot. The name label sits 0.2 higher (1.7) and CenterPosition at half height (0.9).
        /// </summary>
        public override Vector3 GetEyePosition()
        {
            return base.transform.position + new Vector3(0f, EyeHeight - EyeHeight / 6f, 0f);
        }
        /// <summary>
        /// Uses the AutoAimPos hit box found in InitializeAnimation, or the eye position when the
        /// model has none.
        /// </summary>
        public override Vector3 GetAutoAimPosition()
        {
            if (autoAimPoint != null)
            {
                return autoAimPoint.position;
            }
            return GetEyePosition();
        }
        public override Vector3 CenterPosition
        {
            get
            {
                return base.transform.position + new Vector3(0f, EyeHeight / 2f, 0f);
            }
        }
        /// <summary>
        /// After the base call, the root's current layer is passed to EngineUtil.ChangeLayer for
        /// the whole object.
        /// </summary>
        public override void IgnoreRaycast(bool ignore)
        {
            if (this == null)
            {
                return;
            }
            base.IgnoreRaycast(ignore);
            EngineUtil.ChangeLayer(base.gameObject, base.gameObject.layer);
        }
        /// <summary>
        /// Bosses cannot be hurt during the first 60% of their born clip. Every npc becomes
        /// invincible once the outland is passed.
        /// </summary>
        public override bool IsInvincible()
        {
            if (playerEntity != null)
            {
                if ((AIType == AIType.BOSS || AIType == AIType.BOSSPLAYER) && playerEntity.CachedAnim != null && 
                    playerEntity.CachedAnim.IsPlaying("Take 001") && playerEntity.CachedAnim["Take 001"].normalizedTime < 0.6f)
                {
                    return true;
                }
            }
            if (GameLevel.GetGamePlay().OutlandInfo.IsPassed)
                return true;
            return false;
        }
        protected virtual bool CanTakeDamage()
        {
            return true;
        }
        protected virtual string GetHeadBoneName()
        {
            return "HEAD";
        }
        /// <summary>
        /// Does nothing for npcs the template marks as not killable by the system, or for ones
        /// already dead.
        /// </summary>
        public void KilledBySystem(AttackerType attackerType)
        {
            if (IsCanKillBySystem)
            {
                if(!Dead)
                {
                    ApplySystemKill(attackerType);
                }
                return;
            }
        }
        protected virtual void ApplySystemKill(AttackerType attackerType)
        {
            playerEntity.KillBySystem(attackerType);
        }
        /// <summary>
        /// Stops the born routine, drops pickups, spawns the death effects, tells the spawn point
        /// host and then schedules destruction. Scheduling must come before playerEntity.OnDeath.
        /// </summary>
        protected override void OnDeath()
        {
            base.OnDeath();
            StopAllCoroutines();
            // The npc's pickups: drop_rate percent of its deaths drop its pickup group's entries,
            // as a pickup start point drops its group's.
            if (Random.Range(0, 100) < PickupDropRate)
            {
                foreach (DropEntry item in DropMonitor.Instance.GetDropItems(PickupDropGroupId, DropType.CRI_PICK_DROP))
                {
                    PickupDropper.Instance.PickUp(Position, item.pickupType, item.dropItemId, (int)item.count);
                }
            }
            if (DeathEffectObject != null)
            {
                Vector3 bp = Position;
                // The death effect goes to the first child's position, the model root, and falls
                // back to the pawn position.
                Transform t = Transform.GetChild(0);
                if (t != null)
                {
                    bp = t.position;
                }
                Component component = GameLevel.SpawnComponent(typeof(AIAutoDestroyEffect), DeathEffectObject, bp, DeathEffectObject.transform.rotation);
            }
            EffectBox effectBox = EffectDatabase.GetPlayerEffect(UseProperty.EffectGroupId, EffectType.Die0, TextureType.NONE);
            if (EffectDatabase.ValidBox(effectBox))
            {
                var effect = effectBox.Prefab;
                if (effect != null)
                {
                    var obj = Object.Instantiate(effect);
                    obj.transform.position = transform.position;
                    obj.transform.forward = -transform.up;
                    EngineUtil.AutoDestroyEffectObj(obj);
                }
            }

            GameLevel.GetSwitchCenter().NpcSpawnPointHost.InjectAiDead(this);
            // Removal is immediate during a reset, or for a death effect with no dissolve, no
            // death animation and no system kill. Otherwise it waits 2 seconds. A system kill
            // always makes it immediate.
            if (GameLevel.IsResetting || 
                (DeathEffectObject != null && ShouldDissolveOnDeath() == false && 
                IsPlayDeathAnim == false && playerEntity.IsKilledBySystem() == false))
            {
                DestroyTime = Time.time;
            }
            else
            {
                DestroyTime = Time.time + 2.0f;
            }
            if(playerEntity.IsKilledBySystem())
            {
                DestroyTime = Time.time;
            }
            playerEntity.OnDeath();
        }
        /// <summary>
        /// Invincible pawns and those refusing damage ignore the hit entirely, including the base
        /// handling. Later hits on a dead pawn only reach the base call.
        /// </summary>
        public override void TakeDamage(DamageParam param)
        {
            if (IsInvincible())
            {
                return;
            }

            if (!CanTakeDamage())
            {
                return;
            }
            base.TakeDamage(param);

            if(!Dead)
            {
                DamageCalculator.DamageResult result = DamageCalculator.ClacAIDamage(this, param.attacker as PawnBase, param.dmg, param.weapCriticalHitRate, param.weaponTypeId, param.hitBox);
                if (result.Damage < 0)
                    result.Damage = 0;
                // Damage is capped at the remaining health: with 30 health left, an 80 hit removes
                // 30, while the flash text still shows 80.
                var finalDamge = Mathf.Min(Health, result.Damage);
                Health -= finalDamge;
                // Local-player hits earn no score here. For other attackers, whole DeltaDamage
                // chunks convert to points and the remainder carries over: DeltaDamage 100 and
                // CurDamage 250 give 2 chunks and leave 50, and ScorePerDelta 5 at a ScoreRate of
                // 1.5 adds 15.
                if(ScorePerDelta > 0 && param.attackerType != AttackerType.LocalPlayer && param.attackerType != AttackerType.LowGzPlayer)
                {
                    CurDamage += finalDamge;
                    int deltacount = (int)(CurDamage / DeltaDamage);
                    //NPC击杀奖励系数
                    CSVData.OutlandData outlandData = CSVData.Outland.Instance.GetOutlandDataById(GameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
                    if (deltacount > 0)
                    {
                        GameBase.GameStatistic.Instance.AddStatGain(GameBase.StatGainType.Wave, (int)(ScorePerDelta * deltacount * outlandData.ScoreRate));
                        CurDamage -= deltacount * DeltaDamage;
                    }
                }
              
                if (param.attacker is PawnBase)
                {
                    PawnBase pa = param.attacker as PawnBase;
                    Entity2 cachedPlayerEntity = pa.PlayerEntity;
                    if (cachedPlayerEntity != null)
                    {
                        if(cachedPlayerEntity.GetPawn() != null && playerEntity != null)
                        {
                            if(playerEntity.GetPawn() != null)
                            {
                                playerEntity.AddBeHit(cachedPlayerEntity, finalDamge, param.hitBox, param.attackerType);
                            }
                        }
                    }
                    // Gadget hits leave the stored weapon and trace unchanged, so a final shot
                    // replays the last non-gadget weapon.
                    if(pa.Weapon != null)
                    {
                        if (!(pa.Weapon is WeaponGadget))
                        {
                            LastDamage.DamageTraceStart = pa.Weapon.DamageTraceStart;
                            LastDamage.DamageTraceDir = pa.Weapon.DamageTraceDir;
                            LastDamage.AttackWeapon = pa.Weapon;
                        }
                    }
                }
                // Approximately absorbs float residue, so health worn down to almost zero counts
                // as a kill. The killing hit's details are stored for FinishDeath's hit reaction.
                if (Mathf.Approximately(Health, 0f))
                {
                    LastDamage.Damage = finalDamge;
                    LastDamage.WeaponTypeId = param.weaponTypeId;
                    LastDamage.DamageDir = param.dir;
                    LastDamage.DamageHitBoxPos = param.hitBox;
                    LastDamage.AttackerType = param.attackerType;
                    Dead = true;
                }

                GameFlow.GetEventCenter().Trigger<OnKilling>(param.attackerType, param.attacker as PawnBase,this, (int)finalDamge, Dead, param.dir, param.hitBox, param.weaponTypeId, param.penetCnt, param.bulletID);
                // Flash text appears only for attacker types other than scene, bullet and none,
                // and not after a system kill.
                if (ShowDamageFlash && !playerEntity.IsKilledBySystem() && param.attackerType != AttackerType.Scene && param.attackerType !=AttackerType.Bullet && param.attackerType != AttackerType.None)
                {
                    ShowDamageFlashText(param.hitPos, param.hitBox, (int)result.Damage, result.IsCriticalHit);
                }

                if(Dead)
                {
                    HandleDeathPresentation();
                }
            }
        }
        /// <summary>
        /// Points behind the camera (negative screen z) get no text. Head hits use the crit style
        /// even when not critical; other hits split by isCritical.
        /// </summary>
        private void ShowDamageFlashText(Vector3 position, HitBoxPos hitBox, float damage, bool isCritical)
        {
            if (Camera.main.WorldToScreenPoint(position).z > 0f)
            {
                ScoreFlashTool.ScoreMsgType msgType = ScoreFlashTool.ScoreMsgType.MonRecvDamage;
                if (hitBox == HitBoxPos.Head)
                {
                    msgType = ScoreFlashTool.ScoreMsgType.MonRecvCrit;
                }
                else if (isCritical)
                {
                    msgType = ScoreFlashTool.ScoreMsgType.ShootEnemyCrit;
                }
                else
                {
                    msgType = ScoreFlashTool.ScoreMsgType.ShootEnemyNor;
                }
                ScoreFlashTool.Push(damage.ToString(), position, msgType);
            }
        }
        private void HandleDeathPresentation()
        {
            // The slow-motion final shot runs for an allowed headshot from a scoped non-gadget
            // weapon, when a caller has queued a callback, or for npc 8 in outland 5. PlayLastShot
            // reads LastDamage.AttackWeapon.Owner, so every route needs a stored weapon; without
            // one the death finishes normally.
            if(LastDamage.AttackWeapon != null && ((AttackerType.Shoot == LastDamage.AttackerType && LastDamage.AttackWeapon != null && LastShotAllowed
                && HitBoxPos.Head == LastDamage.DamageHitBoxPos && IsWeaponInScope(LastDamage.AttackWeapon))
                || mLastShotCallback != null || (NpcData.NpcId == 8 && GamePlay.Instance.OutlandInfo.GetOutlandID() == 5)))
            {
                // The callback is cleared so a later death does not reuse it. FinishDeath then
                // runs from OnLastShotHit when the effect reports its hit.
                PlayLastShot(mLastShotCallback);
                if (mLastShotCallback != null)
                    mLastShotCallback = null;
                return;
            }
            // When this pawn is flagged as the last AI, the environment time scale returns to 1
            // before the normal death finish.
            if (isLastAI)
                TimeSource.SetTimeScale(1f, TimeSource.ScaledTimeType.Env, 0.1f, 0.1f, 0.1f, false);
            FinishDeath();
        }
        /// <summary>
        /// Spawns the final-shot prefab from Resources. Its flight is limited to the distance
        /// between this pawn and the weapon's owner and traced from the stored shot origin and
        /// direction. The animation is switched off so the pose holds until the effect's hit.
        /// </summary>
        public void PlayLastShot(LastShotEffect.FinishEvent callback)
        {
            GameObject GO = Instantiate(Resources.Load("Effect/Weapon/LastShot")) as GameObject;
            LastShotEffect lse = GO.GetComponent<LastShotEffect>();
            lse.HitPawn = this;
            lse.MaxFlyDist = Vector3.Distance(Position,LastDamage.AttackWeapon.Owner.Position);
            lse.Init(LastDamage.AttackWeapon, LastDamage.DamageTraceStart, LastDamage.DamageTraceDir);
            lse.OnHit += OnLastShotHit;
            if (callback != null)
                lse.OnFinish += callback;

            playerEntity.CachedAnim.enabled = false;
        }
        /// <summary>
        /// Removes every collider and the root rigidbody so the corpse stops blocking, re-activates
        /// links this pawn disabled, and hands the killing hit to ApplyHitReaction.
        /// </summary>
        private void FinishDeath()
        {
            Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
            foreach(Collider collider in colliders)
            {
                Object.Destroy(collider);
            }
            if (gameObject.GetComponent<Rigidbody>() != null)
            {
                Object.Destroy(gameObject.GetComponent<Rigidbody>());
            }
            EnableAllLinks();
            ApplyHitReaction((int)LastDamage.Damage, LastDamage.WeaponTypeId, LastDamage.DamageDir, LastDamage.DamageHitBoxPos, LastDamage.AttackerType);
        }
        /// <summary>
        /// When the pawn dissolves and was not killed by the system, a physics ragdoll is built
        /// from the mesh source in the animated pose. Otherwise a system-killed pawn keeps its
        /// mesh, loses its animation and has its root bone's yaw frozen.
        /// </summary>
        protected override void CreateRagdollObject()
        {
            if (ragdollSource != null)
            {
                if (ShouldDissolveOnDeath())
                {

                    if (!playerEntity.IsKilledBySystem())
                    {
                        ragdollObject = (GameObject)Instantiate(ragdollSource, base.transform.position, base.transform.rotation);
                        Rigidbody[] rbs = ragdollObject.GetComponentsInChildren<Rigidbody>();
                        foreach (Rigidbody r in rbs)
                        {
                            // A low sleep threshold keeps the ragdoll bodies simulating until they
                            // are nearly still; they are also registered for the base ragdoll
                            // handling.
                            r.sleepThreshold = 0.01f;
                            ragdollRigidbodies.Add(r);
                        }
                        if (AnimObject != null)
                        {
                            EngineUtil.CopyTransform(ragdollObject.transform, AnimObject.transform);
                        }
                    }
                }
            }
            if (ragdollObject != null)
            {
                // Each direct child keeps only its Transform and AudioSources, and its own
                // children are destroyed. The ragdoll is parented afterwards so this stripping
                // does not reach it.
                for (int i = 0; i < base.transform.childCount; i++)
                {
                    GameObject gameObject = base.transform.GetChild(i).gameObject;
                    Component[] components = gameObject.GetComponents(typeof(Component));
                    Component[] array2 = components;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        Component component = array2[j];
                        if(component is AudioSource || component is Transform)
                        {
                            continue;
                        }
                        Destroy(component);
                    }
                    for (int i2 = 0; i2 < gameObject.transform.childCount; i2++)
                    {
                        Destroy(gameObject.transform.GetChild(i2).gameObject);
                    }
                }
                ragdollObject.transform.parent = base.transform;
            }
            else if (playerEntity.IsKilledBySystem())
            {
                for (int i = 0; i < base.transform.childCount; i++)
                {
                    GameObject gameObject = base.transform.GetChild(i).gameObject;
                    Component[] components = gameObject.GetComponents(typeof(Animation));
                    Component[] array2 = components;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        Component component = array2[j];
                        Destroy(component);
                    }
                    // Only the first child that has a child of its own provides frozenBone. Its
                    // current yaw is stored for KeepFrozenBoneYaw.
                    if (frozenBone == null)
                    {
                        if (gameObject.transform.childCount > 0)
                        {
                            frozenBone = gameObject.transform.GetChild(0);
                            if (frozenBone != null)
                            {
                                frozenBoneYaw = frozenBone.localEulerAngles.y;
                            }
                        }
                    }
                }
            }
            // The dead pawn moves to layer 22 in every case, including when no ragdoll was made.
            EngineUtil.ChangeLayer(base.gameObject, 22);
        }
        /// <summary>
        /// Re-reads the monster mask, so an agent follows a mask the navmesh manager has changed
        /// since spawn.
        /// </summary>
        public virtual void UpdatewalkableMask()
        {
            if (this.NavAgent != null)
            {
                this.NavAgent.walkableMask = this.GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.MonsterMask);
            }
        }
        /// <summary>
        /// Adds the npc's scaled MaxScore to the level total, resolves the template's class_type by
        /// name through System.Type.GetType, optionally moves the spawn nearer the viewer, creates
        /// the actor and initialises it. A class that cannot be found is logged and returns null.
        /// </summary>
        public static AIPawn CreateBot(NpcSpawnData data, SwitchRegistry gameLevel)
        {
            bool IsSpawnNearPlayer = false;
            if (gameLevel != null && gameLevel.GetGamePlay() != null)
            {
                CSVData.NPCTemplateData _NPCTemplateData = CSVData.NPCTemplate.Instance.GetNpcById(data.NpcId);
                if (_NPCTemplateData != null)
                {
                    CSVData.OutlandData outlandData = CSVData.Outland.Instance.GetOutlandDataById(gameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
                    gameLevel.GetGamePlay().MaxScore += (int)(_NPCTemplateData.MaxScore * outlandData.ScoreRate);
                    IsSpawnNearPlayer = outlandData.IsSpawnNearPlayer;
                }
            }

            CSVTable nt_table = CSVTableBundle.Load("npc_template");
            string ClazzType = nt_table[data.NpcId]["class_type"];
            System.Type type = System.Type.GetType(ClazzType);
            if (type == null)
            {
                Debug.LogError("Failed to load npc class,class name = " + ClazzType);
                return null;
            }
            Vector3 pos = data.Pos;
            Quaternion rot = data.Rot;
            AIType aiType = (AIType)CastUtil.ParseInt(nt_table[data.NpcId]["aitype_id"]);
            // Only NORMAL and NORMALPLAYER npcs are moved, and only when the outland asks for it
            // and a monster-mask path to the viewer exists; otherwise the spawn point stays.
            if (IsSpawnNearPlayer)
            {
                if(aiType == AIType.NORMAL || aiType == AIType.NORMALPLAYER)
                {
                    int mask = gameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.MonsterMask);
                    Vector3 madpos = GameBase.PlayerController.TheController.Viewer.Position;
                    NavMeshPath navPath = new NavMeshPath();
                    if (NavMesh.CalculatePath(data.Pos, madpos, mask, navPath))
                    {
                        float Dist = 10;
                        float pointdistance = 2.0f;
                        // With no intermediate corners the straight line is used. A spawn 25 units
                        // away is moved to 10 units from the viewer along the line towards it; one
                        // 8 away stays.
                        if (navPath.corners.Length < 2)
                        {
                            pointdistance = Vector3.Distance(data.Pos, madpos);
                            
                            if (pointdistance > Dist)
                            {
                                Vector3 offset = data.Pos - madpos;
                                pos = madpos + offset.normalized * Dist;
                            }
                        }
                        else
                        {
                            // Walks path segments from the viewer's end, spending the 10-unit
                            // budget. With segments of 4, 3 and 8 the budget drops to 6 and then
                            // 3, and pos becomes 3 units from the far corner of the 8-unit segment
                            // towards the viewer. If the whole path fits within the budget, pos
                            // stays at the spawn point.
                            for (int i = navPath.corners.Length - 1; i >= 1; i--)
                            {
                                pointdistance = Vector3.Distance(navPath.corners[i], navPath.corners[i - 1]);
                                if (pointdistance > Dist)
                                {
                                    Vector3 offset = navPath.corners[i] - navPath.corners[i - 1];
                                    pos = navPath.corners[i - 1] + offset.normalized * Dist;
                                    break;
                                }
                                else
                                {
                                    Dist -= pointdistance;
                                }
                            }
                        }
                    }
                }
            }

            // InitializeAI only starts the asset download, so the returned bot has no mesh or
            // weapon until OnAssetsLoaded runs.
            AIPawn bot = (AIPawn)gameLevel.AddActor(type, null, pos, rot, false);
            bot.InitializeAI(data);

            if(gameLevel.GetGamePlay() != null)
            {
                // The bot is flagged as the boss target when its template id matches the current
                // kill-boss target.
                if(gameLevel.GetGamePlay().CurTarget is GamePlayTarget.KillBossTarget)
                {
                    KillBossTarget killBossTarget = gameLevel.GetGamePlay().CurTarget as KillBossTarget;
                    if (killBossTarget.GetTargetId() == data.NpcId)
                    {
                        bot.IsBossTarget = true;
                    }
                }
            }   
            return bot;
        }
        /// <summary>
        /// Uses template 9999 and the spawned actor's own position and rotation as its spawn data.
        /// </summary>
        public static AIPawn CreateEnemyPlayer(SwitchRegistry gameLevel, Vector3 pos, Quaternion rot)
        {
            AIPlayerEnemy enemy = gameLevel.Spawn<AIPlayerEnemy>(null, pos, rot, false);
            NpcSpawnData data = new NpcSpawnData(9999, enemy.Position, enemy.Rotation);
            enemy.InitializeAI(data);
            return enemy;
        }
        /// <summary>
        /// A friend called to help (npc 10401): the friend's character body (the character
        /// template's, as a player's own) and its main weapon.
        /// </summary>
        public static AIassistantPlayer CreateAssistantPlayer(SwitchRegistry gameLevel, Vector3 pos, Quaternion rot, uint cid, uint weaponTypeId)
        {
            // Character and weapon ids are set before InitializeAI so the template load sees them.
            // The body mesh path is looked up from the BodyShape table row for the shape id.
            AIassistantPlayer assistant = gameLevel.Spawn<AIassistantPlayer>(null, pos, rot, false);
            assistant.CID = cid;
            assistant.WeaponUniqueID = weaponTypeId;
            assistant.BodyShape = CharacterTemplate.Instance.BodyShapeId;
            assistant.MeshRes = CSVTableBundle.Load("BodyShape")[assistant.BodyShape]["BodyShape"];
            NpcSpawnData data = new NpcSpawnData(10401, assistant.Position, assistant.Rotation);
            assistant.InitializeAI(data);
            return assistant;
        }
        /// <summary>
        /// The mercenary's own spawn data is applied before InitializeAI, under template 10000.
        /// </summary>
        public static AIMercenary CreateMercenary(SwitchRegistry gameLevel, Vector3 pos, Quaternion rot, AIMercenary.MercenarySpawnData spawnData)
        {
            AIMercenary mercenary = gameLevel.Spawn<AIMercenary>(null, pos, rot, false);
            mercenary.SetSpawnData(spawnData);
            NpcSpawnData data = new NpcSpawnData(10000, mercenary.Position, mercenary.Rotation);
            mercenary.InitializeAI(data);
            return mercenary;
        }
        /// <summary>
        /// Water and Player performers get attack point group 100 and all others 0, under template
        /// 10211.
        /// </summary>
        public static AIPerformer CreatePerformer(SwitchRegistry gameLevel, Vector3 pos, Quaternion rot, AIPerformer.PerformerSpawnData spawnData)
        {
            AIPerformer performer = gameLevel.Spawn<AIPerformer>(null, pos, rot, false);
            performer.SetSpawnData(spawnData);
            bool isPlayer = spawnData.Type == AIPerformer.AIPerformerType.Water || spawnData.Type == AIPerformer.AIPerformerType.Player;
            NpcSpawnData data = new NpcSpawnData(10211, performer.Position, performer.Rotation);
            data.AttackPointGroupId = isPlayer ? 100 : 0;
            performer.InitializeAI(data);
            return performer;
        }
        /// <summary>
        /// Subscribed to the final-shot effect's OnHit, so the corpse is stripped and the hit
        /// reaction plays only when the slow-motion shot lands.
        /// </summary>
        private void OnLastShotHit()
        {
            FinishDeath();
        }
    }
}
