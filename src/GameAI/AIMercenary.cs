/*
 * Builds and runs an AI-controlled mercenary, on the player's side or the enemy's, from an
 * equipment slot held in the game's data cache. SetSpawnData must come first: it picks the slot
 * that matches the mercenary type, and every later hook reads that slot. LoadMercenaryInfo turns
 * the slot into mesh, animation and clip data from CSV tables, and the preload, bone-binding and
 * weapon hooks then read that data. InitProperty derives the final stats from the slot's affixes
 * and skills. Player mercenaries are also kept in a static three-entry array from spawn until
 * Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
public class AIMercenary : AIPawn, IShowPawnName
{
    /// <summary>
    /// 佣兵类型
    /// </summary>
    public enum AIMercenaryType
    {
        /// <summary>
        /// 玩家佣兵1号
        /// </summary>
        PlayerMercenary01 = 0,
        /// <summary>
        /// 玩家佣兵2号
        /// </summary>
        PlayerMercenary02,
        /// <summary>
        /// 玩家佣兵3号
        /// </summary>
        PlayerMercenary03,
        /// <summary>
        /// 敌方佣兵1号
        /// </summary>
        EnemyMercenary01,
        /// <summary>
        /// 敌方佣兵2号
        /// </summary>
        EnemyMercenary02,
        /// <summary>
        /// The names GamePlay gives the player's three: it spawns them from the player's slots and
        /// their saved blood (MercenaryAlive1-3) and moves them with the player.
        /// </summary>
        Boss = PlayerMercenary01,
        /// <summary>
        /// These share values with PlayerMercenary02 and 03, so they are not separate types:
        /// IsPlayerMercenarie returns true for them, and SetSpawnData stores them in entries 1 and
        /// 2.
        /// </summary>
        Guard = PlayerMercenary02,
        Hostage = PlayerMercenary03,
    }
    
    /// <summary>
    /// LoadMercenaryInfo fills this from CSV rows. CollectPreloadPaths reads the two resource
    /// paths, and outside code can read the clip names through MBaseData.
    /// </summary>
    public class MercenaryBaseData
    {
        /// <summary>
        /// Taken from the body-shape row's "id" column. It is also the row key BindBones uses in
        /// titanCreaturePart, and the multiplier in the part-id formula.
        /// </summary>
        public int BodyShapeId;
        public string MeshRes;
        public string AnimRes;

        /// <summary>
        /// These four come from the titanCreaturePart row whose id LoadMercenaryInfo computes, not
        /// from the row keyed by BodyShapeId.
        /// </summary>
        public string BreathAnimName;
        public string MoveAnimName;
        public string ReloadAnimName;
        public string ShootAnimName;
    }
    
    /// <summary>
    /// Entries 0 to 2 hold the live PlayerMercenary01 to 03 pawns. SetSpawnData fills an entry and
    /// Destroy clears it. Enemy types are never stored here.
    /// </summary>
    public static AIMercenary[] Mercenarys = new AIMercenary[3];
    public static string prefabName = "Scene/Role/Prefabs/Character/UpperAssaultNanjing/UpperAssaultNanjing";
    
    /// <summary>
    /// Filled by BindBones with the child whose name matches the "spineSp" column. LateUpdate
    /// rotates it each frame; while it is null, that step is skipped.
    /// </summary>
    private Transform m_spineTransform;
    /// <summary>
    /// Until SetSpawnData replaces it, this holder has Type 0, which is PlayerMercenary01, and a
    /// null Data.
    /// </summary>
    private MercenarySpawnData m_mercenarySpawnData = new MercenarySpawnData();
    private MercenaryBaseData m_mercenaryBaseData = new MercenaryBaseData();

    public MercenaryBaseData MBaseData { get { return m_mercenaryBaseData; } }
    /// <summary>
    /// Clears an entry only if it still points at this pawn, so a newer mercenary in the same entry
    /// keeps its place.
    /// </summary>
    public override void Destroy()
    {            
        if (Mercenarys[0] == this)
        {
            Mercenarys[0] = null;
        }
        else if (Mercenarys[1] == this)
        {
            Mercenarys[1] = null;
        }
        else if (Mercenarys[2] == this)
        {
            Mercenarys[2] = null;
        }
        base.Destroy();
    }
    protected override ItemKind GetMoveMode()
    {
        if (IsPlayerMercenarie() == true)
            return ItemKind.CharacterMercenarie;
        else
            return ItemKind.MonsterMercenarie;
    }

    protected override bool ShouldDissolveOnDeath()
    {
        return true;
    }

    /// <summary>
    /// The mercenary info is loaded before the base template load, so the CSV-derived data and
    /// NickNameValue are already set. Both enemy types go to the Monster camp.
    /// </summary>
    protected override void LoadNpcTemplateData()
    {
        LoadMercenaryInfo();
        base.LoadNpcTemplateData();
        if (IsPlayerMercenarie() == true)
        {
            Team = ECampIndex.Player;
        }
        else
        {
            Team = ECampIndex.Monster;
        }
        ShowDamageFlash = true;
    }

    /// <summary>
    /// The base sets up the animation first. BindBones then finds the spine and weapon bones and
    /// also sets the nav mask and the render layer.
    /// </summary>
    protected override void InitializeAnimation(Animation ani)
    {
        base.InitializeAnimation(ani);
        BindBones(ani);
    }

    /// <summary>
    /// The weapon id is the numeric value of the primary affix's type, and a value of 0 or below
    /// spawns no weapon. This needs Data to be set, which happens only when Load found a slot with
    /// a weapon.
    /// </summary>
    protected override void SpawnStartingWeapon()
    {
        int weaponId = (int)m_mercenarySpawnData.Data.PrimaryAffix.type;
        ItemOwnerType ownerType = m_mercenarySpawnData.OwnerType;

        if (weaponId > 0)
        {
            // The weapon actor is created at the pawn's position and rotation. It is then given an
            // item built from the same primary affix, with the slot's owner type, before
            // LoadConfig reads it.
            GameBase.Weapon w = GameLevel.CreateActor<GameBase.Weapon>(this, transform.position, transform.rotation, false, null);
            w.Instigator = this;
            ItemWeapon iw = ItemGenerator.GenerateOneWeapon<ItemWeapon>(m_mercenarySpawnData.Data.PrimaryAffix, ownerType, 0);
            iw.AutoFire = -1;
            w.ItemWeaponTemplate = iw;
            w.LoadConfig();
            w.IsShowBulletTrail = true;
            // Equipping happens only after the template and config are set on the weapon.
            ChangeWeapon(w, false, true);
            if (AnimEvents != null)
            {
                AnimEvents.SetWeaponInfo(weaponId, 0);
            }
        }
    }

    /// <summary>
    /// The paths must be set before the base collects them, so the CSV mesh and animation files are
    /// the ones preloaded. This depends on LoadMercenaryInfo having run already.
    /// </summary>
    protected override void CollectPreloadPaths(List<string> modelNames)
    {
        MeshPath = m_mercenaryBaseData.MeshRes;
        AnimPath = m_mercenaryBaseData.AnimRes;
        base.CollectPreloadPaths (modelNames);
    }

    public override void PlayFire(bool isLoop)
    {
        base.PlayFire(isLoop);
        // After the base fire animation, a fire event along the pawn's forward axis is sent to the
        // entity's behaviour system.
        playerEntity.UseComponent.DispatchBehaviour(BehaviorEventFactory.CreateFireEvent(Transform.forward, null));
    }

    /// <summary>
    /// The aim follows the forward axis of the third-view weapon's first mesh, so shots leave along
    /// the gun model's line. If there is no weapon or no mesh, it falls back to the base direction.
    /// </summary>
    public override Vector3 GetViewDirection(Vector3 punchAngle)
    {
        if (weapon != null)
        {
            GameBase.Weapon thirdWeapon = weapon as GameBase.Weapon;
            if (thirdWeapon.ThirdViewWeapon != null)
            {
                GameObject meshObj = thirdWeapon.ThirdViewWeapon.MeshObjs[0];
                if (meshObj != null)
                {
                    return meshObj.transform.forward;
                }
            }
        }

        return base.GetViewDirection(punchAngle);
    }

    /// <summary>
    /// Unity runs LateUpdate after animation is sampled, so the spine offset here is applied on top
    /// of the pose for this frame. Nothing below runs while the entity or its status is missing.
    /// </summary>
    public void LateUpdate()
    {
        base.LateUpdate();
        if (PlayerEntity == null || PlayerEntity.Status == null) return;
        // The yaw is fixed and the movement pitch is used as the roll component of the Euler
        // angles.
        Quaternion playerRotation = Quaternion.Euler(0f, 65f, MoveParam.Pitch);
        //rotate spine
        if (m_spineTransform != null)
        {
            // Multiplying on the right applies the inverse rotation in the bone's local frame.
            m_spineTransform.rotation = m_spineTransform.rotation * Quaternion.Inverse(playerRotation);
        }

        // 设置弹药
        if (weapon != null)
        {
            // The ammo counts are set again every frame, so the weapon's ammo never stays below
            // these amounts for longer than a frame.
            weapon.SetAmmoAmount(30, 150);
        }

        if (PlayerEntity != null)
        {
            if (PlayerEntity.Status != null)
            {
                PlayerEntity.Status.SetBool(StatId.Stat26, true);
            }
        }
    }

    public override Vector3 HeadNamePosition
    {
        get
        {
            // A fixed height above the pawn's pivot, which IShowPawnName uses to place the name
            // label.
            return transform.position + new Vector3(0, 2.48f, 0);
        }
    }

    /// <summary>
    /// The base tuning runs first, then these fixed values overwrite the stock gear pivot, its
    /// limits and the head gear factors, whatever the base had set.
    /// </summary>
    protected override void ApplyBrainTuning()
    {
        base.ApplyBrainTuning();
        playerEntity.UseComponent.StockGearModule.PivotAngleX = -5.7f;
        playerEntity.UseComponent.StockGearModule.PivotAngleY = -1.38f;
        playerEntity.UseComponent.StockGearModule.PivotAngleZ = 3.49f;

        playerEntity.UseComponent.StockGearModule.LimitLeft = 145f;
        playerEntity.UseComponent.StockGearModule.LimitRight = 95f;
        playerEntity.UseComponent.StockGearModule.LimitRange = 40f;
        playerEntity.UseComponent.StockGearModule.SafeRange = 10f;

        playerEntity.UseComponent.HeadGearFactor = 0.38f;
        playerEntity.UseComponent.HeadGearVelFactor = 1.0f;
    }

    /// <summary>
    /// Base stats come from the secondary affix. The tertiary affix and up to two skills then add
    /// to the factors, and only at the end are MaxHp and Armor multiplied by their factors.
    /// Critical hit rate, the weapon damage factor and the cure coefficient are left as factors or
    /// coefficients here.
    /// </summary>
    protected override void InitProperty()
    {
        //************************* 第1步，根据升级或升星属性，计算最终使用时属性 *************************
        //计算Hp、armor 、CriticalHitRate、crit的最终值
        UseProperty.MaxHp = m_mercenarySpawnData.Data.SecondaryAffix.calcMaxHp();
        UseProperty.Armor = m_mercenarySpawnData.Data.SecondaryAffix.calcArmor();
        UseProperty.CriticalHitRate = m_mercenarySpawnData.Data.SecondaryAffix.calcCritHitRate();
        //计算进阶的属性加成
        if (m_mercenarySpawnData.Data.TertiaryAffix != null)//如果有进阶了
        {
            EquipItem advStarItem = m_mercenarySpawnData.Data.TertiaryAffix;
            // Only the life, armor and crit-rate factor types add anything. Any other tertiary
            // type is parsed and then ignored.
            ItemType type = ItemTypeUtil.ParseItemType(advStarItem.type);
            if (type == ItemType.lifeFactor)
            {
                UseProperty.MaxHpFactor += advStarItem.param1.value;
            }
            else if (type == ItemType.armorFactor)
            {
                UseProperty.ArmorFactor += advStarItem.param1.value;
            }
            else if (type == ItemType.critHitRateFactor)
            {
                UseProperty.CriticalHitRateFactor += advStarItem.param1.value;
            }
        }

        //计算历练的属性加成
        MercenarySkillInfo.SkillItem[] m_skillItemList = new MercenarySkillInfo.SkillItem[4];
        uint[] arr_star = new uint[4] { 0, 0, 0, 0 };
        if (IsPlayerMercenarie())
        {
            // All three slots are checked, but only the one whose index matches this mercenary's
            // type supplies skills. A null slot, or one without a weapon, leaves the skill list
            // empty, so no skill bonus is added.
            EquipSlotData cpdi0 = GameLevel.GetGamePlay().GamePlayDBCache.m_playerMercenaryPlayDataList[0];
            if(cpdi0 != null)
            {
                if(cpdi0.HasWeapon() && m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary01)
                {
                    m_skillItemList[0] = cpdi0.Equipment.GetSkill0();
                    arr_star[0] = cpdi0.Equipment.GetStar();
                    m_skillItemList[1] = cpdi0.Equipment.GetSkill1();
                    arr_star[1] = cpdi0.Equipment.GetStar();
                }
            }
            EquipSlotData cpdi1 = GameLevel.GetGamePlay().GamePlayDBCache.m_playerMercenaryPlayDataList[1];
            if (cpdi1 != null)
            {
                if (cpdi1.HasWeapon() && m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary02)
                {
                    m_skillItemList[0] = cpdi1.Equipment.GetSkill0();
                    arr_star[0] = cpdi1.Equipment.GetStar();
                    m_skillItemList[1] = cpdi1.Equipment.GetSkill1();
                    arr_star[1] = cpdi1.Equipment.GetStar();
                }
            }
            EquipSlotData cpdi2 = GameLevel.GetGamePlay().GamePlayDBCache.m_playerMercenaryPlayDataList[2];
            if (cpdi2 != null)
            {
                if (cpdi2.HasWeapon() && m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary03)
                {
                    m_skillItemList[0] = cpdi2.Equipment.GetSkill0();
                    arr_star[0] = cpdi2.Equipment.GetStar();
                    m_skillItemList[1] = cpdi2.Equipment.GetSkill1();
                    arr_star[1] = cpdi2.Equipment.GetStar();
                }
            }
        }
        else
        {
            // The enemy side works the same way, with two enemy slots matched to EnemyMercenary01
            // and 02.
            EquipSlotData cpdi0 = GameLevel.GetGamePlay().GamePlayDBCache.m_enemyMercenaryPlayDataList[0];
            if (cpdi0 != null)
            {
                if(cpdi0.HasWeapon() && m_mercenarySpawnData.Type == AIMercenaryType.EnemyMercenary01)
                {
                    m_skillItemList[0] = cpdi0.Equipment.GetSkill0();
                    arr_star[0] = cpdi0.Equipment.GetStar();
                    m_skillItemList[1] = cpdi0.Equipment.GetSkill1();
                    arr_star[1] = cpdi0.Equipment.GetStar();
                }
                
            }
            EquipSlotData cpdi1 = GameLevel.GetGamePlay().GamePlayDBCache.m_enemyMercenaryPlayDataList[1];
            if (cpdi1 != null)
            {
                if(cpdi1.HasWeapon() && m_mercenarySpawnData.Type == AIMercenaryType.EnemyMercenary02)
                {
                    m_skillItemList[0] = cpdi1.Equipment.GetSkill0();
                    arr_star[0] = cpdi1.Equipment.GetStar();
                    m_skillItemList[1] = cpdi1.Equipment.GetSkill1();
                    arr_star[1] = cpdi1.Equipment.GetStar();
                }
                
            }
        }
        //计算历练表中skill的属性加成
        for (int i = 0; i < m_skillItemList.Length; ++i)
        {
            if (m_skillItemList[i] == null)
                continue;
            // Only skill types from DMG up to and including LIFESTEAL add a
            // bonus. Null entries and other types are skipped.
            if (m_skillItemList[i].type >= MercenarySkillInfo.SkillItem.SkillType.DMG && m_skillItemList[i].type <= MercenarySkillInfo.SkillItem.SkillType.LIFESTEAL)
            {
                if (m_skillItemList[i].type == MercenarySkillInfo.SkillItem.SkillType.DMG)
                {
                    // Each skill's bonus is scaled by the star of the slot's equipment. For
                    // example, a DMG skill at star 3 adds GetParam1ByStar(3) to the weapon damage
                    // factor.
                    UseProperty.DamageFactorWeapon += m_skillItemList[i].GetParam1ByStar(arr_star[i]);
                }
                else if (m_skillItemList[i].type == MercenarySkillInfo.SkillItem.SkillType.ARMOR)
                {
                    UseProperty.ArmorFactor += m_skillItemList[i].GetParam1ByStar(arr_star[i]);
                }
                else if (m_skillItemList[i].type == MercenarySkillInfo.SkillItem.SkillType.CRIT)
                {
                    UseProperty.CriticalHitRateFactor += m_skillItemList[i].GetParam1ByStar(arr_star[i]);
                }
                else if(m_skillItemList[i].type == MercenarySkillInfo.SkillItem.SkillType.LIFESTEAL)
                {
                    UseProperty.CureHpCoef += m_skillItemList[i].GetParam1ByStar(arr_star[i]);
                }
            }
        }
        // The multiplication comes last, so every additive factor bonus counts once. For example,
        // an Armor of 200 with ArmorFactor at 1.3 after the tertiary and ARMOR bonuses becomes
        // 260.
        UseProperty.MaxHp *= UseProperty.MaxHpFactor;
        UseProperty.Armor *= UseProperty.ArmorFactor;

    }

    public override void UpdatewalkableMask()
    {
        if(NavAgent != null)
        {
            // The nav agent is limited to the Object mask type. Without an agent, nothing is
            // changed.
            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.Object);
        }
    }

    /// <summary>
    /// Resolves the rows in three steps: the body-shape row comes from the equipment's MeshId, and
    /// the mercenary row comes from the weapon type id. The part id is BodyShapeId ×
    /// INT_WEAPONID_PARTID_DIVIDE + actionType, so with D for that constant, BodyShapeId 3 and
    /// actionType 2 give 3·D + 2.
    /// </summary>
    protected void LoadMercenaryInfo()
    {
        if(m_mercenarySpawnData == null)
        {
            Debug.LogError("佣兵的生成信息为空，无法生成该佣兵！");
            return;
        }
        MercenaryInfoCsv.MercenaryInfo mercenaryInfo = m_mercenarySpawnData.Data.Equipment.GetMercenaryInfo();

        CSVTable mercenaryTable = CSVTableBundle.Load("Data/config/csv/mercenary");
        CSVTable mercenaryBodyShapeTable = CSVTableBundle.Load("Data/config/csv/mercenaryBodyShape");
        CSVTable titanCreaturePartTable = CSVTableBundle.Load("Data/config/csv/titanCreaturePart");

        // If the "id" or "actionType" cell can't be parsed, it becomes 0, and that 0 feeds into
        // the part id.
        m_mercenaryBaseData.BodyShapeId = CastUtil.ParseInt(mercenaryBodyShapeTable[mercenaryInfo.MeshId]["id"], 0);
        int typeId = (int)m_mercenarySpawnData.Data.PrimaryAffix.type;
        int titanCreaturePartId = m_mercenaryBaseData.BodyShapeId * TitanUtil.INT_WEAPONID_PARTID_DIVIDE + CastUtil.ParseInt(mercenaryTable[typeId]["actionType"], 0);

        m_mercenaryBaseData.MeshRes = mercenaryBodyShapeTable[mercenaryInfo.MeshId]["file"];
        m_mercenaryBaseData.AnimRes = titanCreaturePartTable[titanCreaturePartId]["file1"];

        m_mercenaryBaseData.BreathAnimName = titanCreaturePartTable[titanCreaturePartId]["breathClip"];
        m_mercenaryBaseData.MoveAnimName = titanCreaturePartTable[titanCreaturePartId]["moveClip"];
        m_mercenaryBaseData.ReloadAnimName = titanCreaturePartTable[titanCreaturePartId]["reloadClip"];
        m_mercenaryBaseData.ShootAnimName = titanCreaturePartTable[titanCreaturePartId]["shootClip"];
        // Sets the display name that IShowPawnName shows.
        NickNameValue = mercenaryInfo.Name;
    }

    /// <summary>
    /// The bone names come from the titanCreaturePart row keyed by BodyShapeId, not by the part id
    /// that LoadMercenaryInfo used. The children are walked once, and the first child matching each
    /// name wins.
    /// </summary>
    protected void BindBones(Animation a)
    {
        CSVTable titanCreaturePartTable = CSVTableBundle.Load("Data/config/csv/titanCreaturePart");
        string spineTName = titanCreaturePartTable[m_mercenaryBaseData.BodyShapeId]["spineT"];
        string spineMName = titanCreaturePartTable[m_mercenaryBaseData.BodyShapeId]["spineM"];
        string spineSpName = titanCreaturePartTable[m_mercenaryBaseData.BodyShapeId]["spineSp"];

        foreach (Transform child in ChildTransforms)
        {
            if (m_spineTransform == null && child.name == spineSpName)
            {
                m_spineTransform = child;
                // Each continue stops one child from filling two slots, even if the column values
                // are the same.
                continue;
            }
            if (weaponBones[0] == null && child.name == spineTName)
            {
                weaponBones[0] = child;
                continue;
            }
            if (weaponBones[1] == null && child.name == spineMName)
            {
                weaponBones[1] = child;
                continue;
            }

            // Stops early once the spine bone is found and each weapon bone is either found or has
            // an empty name in the table, since an empty name means that bone is not needed.
            if (m_spineTransform != null)
            {
                if (spineMName.Length == 0 || weaponBones[1] != null)
                {
                    if(spineTName.Length == 0 || weaponBones[0] != null)
                        break;
                }
            }
        }

        NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.Object);
        // Player mercenaries go on the SelfTeammate layer and enemies on Characters.
        if (IsPlayerMercenarie())
            EngineUtil.ChangeLayer(gameObject, (int)EngineUtil.Layer.SelfTeammate);
        else
            EngineUtil.ChangeLayer(gameObject, (int)EngineUtil.Layer.Characters);
    }

    /// <summary>
    /// Must be called before the pawn loads, because the load, stat and weapon hooks all read this
    /// data.
    /// </summary>
    public void SetSpawnData(MercenarySpawnData inData)
    {
        m_mercenarySpawnData = inData;
        // Load changes the object that was passed in, so the caller's instance gets the same Data
        // and OwnerType.
        m_mercenarySpawnData.Load();

        switch (inData.Type)
        {
            case AIMercenaryType.PlayerMercenary01:
                Mercenarys[0] = this;
                break;
            case AIMercenaryType.PlayerMercenary02:
                Mercenarys[1] = this;
                break;
            case AIMercenaryType.PlayerMercenary03:
                Mercenarys[2] = this;
                break;
            default:
                break;
        }
    }

    public MercenarySpawnData GetSpawnData()
    {
        return m_mercenarySpawnData;
    }

    private bool IsPlayerMercenarie()
    {
        return m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary01
            || m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary02
            || m_mercenarySpawnData.Type == AIMercenaryType.PlayerMercenary03;
    }
    
    /// <summary>
    /// Holds the mercenary type, which the caller sets, and the equipment slot that Load finds for
    /// it.
    /// </summary>
    public class MercenarySpawnData
    {
        public AIMercenaryType Type;
        public EquipSlotData Data;
        /// <summary>
        /// 装备武器的来源
        /// </summary>
        public ItemOwnerType OwnerType;
        /// <summary>
        /// Each type maps to one cache slot: the three player slots or the two enemy slots. Data
        /// and OwnerType are assigned only if that slot exists and has a weapon, with Own for
        /// player slots and Enemy for enemy slots; otherwise both keep their earlier values.
        /// </summary>
        public void Load()
        {
            switch (Type)
            {
                case AIMercenaryType.PlayerMercenary01:
                    if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[0] != null)
                    {
                        if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[0].HasWeapon())
                        {
                            Data = GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[0];
                            OwnerType = ItemOwnerType.Own;
                        }
                    }
                    break;
                case AIMercenaryType.PlayerMercenary02:
                    if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[1] != null)
                    {
                        if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[1].HasWeapon())
                        {
                            Data = GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[1];
                            OwnerType = ItemOwnerType.Own;
                        }
                    }
                    break;
                case AIMercenaryType.PlayerMercenary03:
                    if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[2] != null)
                    {
                        if (GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[2].HasWeapon())
                        {
                            Data = GameBase.GamePlay.Instance.GamePlayDBCache.m_playerMercenaryPlayDataList[2];
                            OwnerType = ItemOwnerType.Own;
                        }
                    }
                    break;
                case AIMercenaryType.EnemyMercenary01:
                    if (GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[0] != null)
                    {
                        if(GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[0].HasWeapon())
                        {
                            Data = GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[0];
                            OwnerType = ItemOwnerType.Enemy;
                        }
                    }
                    break;
                case AIMercenaryType.EnemyMercenary02:
                    if (GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[1] != null)
                    {
                        if(GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[1].HasWeapon())
                        {
                            Data = GameBase.GamePlay.Instance.GamePlayDBCache.m_enemyMercenaryPlayDataList[1];
                            OwnerType = ItemOwnerType.Enemy;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        
    }
}
}
