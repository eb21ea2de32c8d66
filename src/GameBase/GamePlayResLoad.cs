/*
 * Collects asset URLs for a match and downloads them through ObjCache in four chained batches:
 * carried weapons, the NPCs of the level, the props in two slots, then rows of the outland table.
 * Each stage clears the shared static DownLoadUrlList, fills it through AddDownLoadList from CSV
 * tables, and hands a copy to ObjCache.StartDownload, whose completion callback starts the next
 * stage. Only the last batch receives the caller's notify. The weapon and prop stages share
 * LoadWeapon and GetWeaponEffectTableColumnName, so a weapon type adds its mesh, spawned object,
 * super_trap clip and effect names in whichever stage reaches it.
 */
using UnityEngine;
using System.Collections.Generic;
using ResKit;
using ItemAsset;
namespace GameBase
{
    public class GamePlayResLoad
    {
        /// <summary>
        /// Shared by every stage. It holds the URLs of one stage at a time, without duplicates, and
        /// is cleared before each stage builds its batch.
        /// </summary>
        static List<string> DownLoadUrlList = new List<string>()
                                            {  
                                
                                               };
        /// <summary>
        /// The stages run strictly one after another, because each nested callback runs only after
        /// the previous batch has finished, and only then is the next list built. outlandId filters
        /// the outland rows, outlandLevelId selects the NPC step list, and notify is passed to the
        /// fourth download.
        /// </summary>
        public static void StartLoad(int outlandId,uint outlandLevelId,ResKit.OnAllLoadFinish notify)
        {
            // Clearing first discards whatever an earlier call left in the list before the weapon
            // URLs are gathered.
            DownLoadUrlList.Clear();
            StartLoadWeapon();

            // ToArray passes a snapshot, so clearing the list inside the callback leaves the batch
            // already handed over unchanged. The next stage starts only from this callback, so the
            // chain depends on ObjCache calling it even when a stage found no URLs and the array
            // is empty.
            ObjCache.StartDownload(DownLoadUrlList.ToArray(), () =>
            {
                // Duplicates are removed only within a stage. A URL queued in the weapon batch is
                // listed again here if an NPC needs it as well.
                DownLoadUrlList.Clear();
                StartLoadNpc(outlandLevelId);

                ObjCache.StartDownload(DownLoadUrlList.ToArray(), () =>
                {

                    DownLoadUrlList.Clear();
                    // Reads the player's prop slots. Some props are routed back through
                    // LoadWeapon, so weapon URLs can appear in this batch too.
                    SartLoadRobot();

                    ObjCache.StartDownload(DownLoadUrlList.ToArray(), () =>
                    {
                        DownLoadUrlList.Clear();
                        // This is the last stage. Every outland row whose dungeonsid is 0 or
                        // equals outlandId contributes its objsrc.
                        CSVTable table = CSVTableDB.Load("outland");

                        foreach (var row in table.Records)
                        {
                            int InZoneId = CastUtil.ParseInt(row["dungeonsid"], 0);

                            // Filter example: with outlandId 3, rows with dungeonsid 3 or 0 are
                            // kept and a row with dungeonsid 5 is skipped. A value of 0 therefore
                            // makes a row load for every outland.
                            if (InZoneId != outlandId && InZoneId != 0)
                            {
                                continue;
                            }
                            string url = row["objsrc"];
                            // A row with an empty objsrc adds nothing, but it still passed the
                            // filter above.
                            if (!string.IsNullOrEmpty(url))
                            {
                                AddDownLoadList(url);
                            }
                        }

                        // The caller's notify is handed straight to the final download, so
                        // completion is reported by ObjCache and only after all four batches have
                        // run.
                        ObjCache.StartDownload(DownLoadUrlList.ToArray(), notify);

                    });

                });
            });
        }
        /// <summary>
        /// Keeps the list free of duplicates with a linear Contains check, so building a stage of n
        /// URLs costs up to n squared comparisons. Empty strings are not filtered here; each caller
        /// checks for them before calling.
        /// </summary>
        static void AddDownLoadList(string url)
        {
            if (!DownLoadUrlList.Contains(url))
            {
                DownLoadUrlList.Add(url);
            }
        }
        /// <summary>
        /// Precondition: MyPawn must be a Pawn. With any other type the as-cast yields null, and
        /// reading CarryWeapons then throws a NullReferenceException.
        /// </summary>
        static void StartLoadWeapon()
        {
            Pawn character = (PlayerController.TheController.MyPawn as Pawn);
            foreach (var weapon in character.CarryWeapons)
            {
                // Only the weapon's item type id is passed on. LoadWeapon looks up the mesh,
                // spawned object, clip and effects from tables.
                LoadWeapon(weapon.ItemWeapon.ItemTypeId);
            }
        }
        /// <summary>
        /// Builds a list of distinct NPC ids from the normal and elite entries of this level's step
        /// list. For each id, it follows the npc row's MeshID, materialId, skeletonID and
        /// AcidleClipID into character_mesh, character_material, character_skeleton and
        /// character_action, and queues each nonempty objsrc.
        /// </summary>
        static void StartLoadNpc(uint outlandLevelId)
        {
            // The level id is cast to int for the lookup. A null result leaves the id list empty,
            // so this stage queues nothing.
            var npcStepList = CSVData.NpcStepList.Instance.GetNpcStepListDataByOutlandLevelId((int)outlandLevelId);
            // Distinct ids mean an NPC that appears several times, or as both normal and elite, is
            // resolved only once. Example: normal ids 7, 7, 9 and elite id 9 give the list 7, 9.
            List<uint> npcIdList = new List<uint>();
            if (npcStepList != null)
            {
                foreach (var normalNpc in npcStepList.NormalNpcList)
                {
                    if (!npcIdList.Contains(normalNpc.NpcId))
                    {
                        npcIdList.Add(normalNpc.NpcId);
                    }
                }
            }
            // This null check guards the elite loop on its own. A null step list skips both loops,
            // and the later foreach runs over an empty list.
            if (npcStepList != null)
            foreach (var eliteNpc in npcStepList.EliteNpcList)
            {
                if (!npcIdList.Contains(eliteNpc.NpcId))
                {
                    npcIdList.Add(eliteNpc.NpcId);
                }
            }
            foreach (var npcData in npcIdList)
            {
                CSVTable npc = CSVTableDB.Load("npc");
                // npcData is a uint and is cast to int to index the npc table. The mesh, material
                // and skeleton ids read from that row then serve as row keys in their own tables.
                int meshID = CastUtil.ParseInt(npc[(int)npcData]["MeshID"]);
                CSVTable characterMesh = CSVTableDB.Load("character_mesh");
                string meshObjectSrc = characterMesh[meshID]["objsrc"];
                if (!string.IsNullOrEmpty(meshObjectSrc))
                {
                    AddDownLoadList(meshObjectSrc);
                }
                int materialId = CastUtil.ParseInt(npc[(int)npcData]["materialId"]);
                CSVTable character_texture = CSVTableDB.Load("character_material");
                string diffuseSrc = character_texture[materialId]["objsrc"];
                if (!string.IsNullOrEmpty(diffuseSrc))
                {
                    AddDownLoadList(diffuseSrc);
                }
                int skeletonId = CastUtil.ParseInt(npc[(int)npcData]["skeletonID"]);
                CSVTable character_skeleton = CSVTableDB.Load("character_skeleton");
                string npcSkeletonSrc = character_skeleton[skeletonId]["objsrc"];
                if (!string.IsNullOrEmpty(npcSkeletonSrc))
                {
                    AddDownLoadList(npcSkeletonSrc);
                }
                // The character_action row is chosen by the npc's AcidleClipID value, and the
                // reads below take its objsrc column.
                var skeletonActionId = CastUtil.ParseInt(npc[(int)npcData]["AcidleClipID"]);
                var character_action = CSVTableDB.Load("character_action");
                var attackActionsrc = character_action[skeletonActionId]["objsrc"];
                var aucSrc = character_action[skeletonActionId]["objsrc"];
                var auerSrc = character_action[skeletonActionId]["objsrc"];
                var auwSrc = character_action[skeletonActionId]["objsrc"];
                var runbacksrc = character_action[skeletonActionId]["objsrc"];
                // Each nonempty source goes through AddDownLoadList, which drops any value that is
                // already in the stage list.
                if (!string.IsNullOrEmpty(attackActionsrc))
                {
                    AddDownLoadList(attackActionsrc);
                }
                if (!string.IsNullOrEmpty(aucSrc))
                {
                    AddDownLoadList(aucSrc);
                }
                if (!string.IsNullOrEmpty(auerSrc))
                {
                    AddDownLoadList(auerSrc);
                }
                if (!string.IsNullOrEmpty(auwSrc))
                {
                    AddDownLoadList(auwSrc);
                }
                if (!string.IsNullOrEmpty(runbacksrc))
                {
                    AddDownLoadList(runbacksrc);
                }
            }
        }
        /// <summary>
        /// Scans the player's carried props and queues assets for props of weapon class and base
        /// order. Nothing is queued when CarryProps is null.
        /// </summary>
        static void SartLoadRobot()
        {
            // This has the same Pawn precondition as StartLoadWeapon. A null cast result throws
            // when CarryProps is read.
            Pawn character = (PlayerController.TheController.MyPawn as Pawn);
            if (character.CarryProps != null)
            {
                // i starts at 0 and steps by 5 while it is below 6, so only slots 0 and 5 are
                // read: 0, then 5, then 10 ends the loop.
                for (int i = 0; i < 6; i = i + 5)
                {
                    // An empty slot returns null here and is skipped.
                    Prop prop = character.CarryProps.GetProp((PropsContainer.PropSlot)i);
                    if (prop != null)
                    {
                        // Class, order and family are all decoded from the prop's ItemTypeId.
                        // Props of any class other than Weapon queue nothing.
                        var itemClass = ItemTypeUtil.ParseItemClass(prop.ItemTypeId);
                        if (itemClass == EItemClass.Weapon)
                        {
                            // Here the order value is cast to EPropOrder, whereas LoadWeapon casts
                            // the order it reads to EEquipOrder.
                            EPropOrder weaponOrder = (EPropOrder)ItemTypeUtil.ParseItemOrder(prop.ItemTypeId);
                            if (weaponOrder == EPropOrder.BasePorp)
                            {
                                var weaponFamilyId = ItemTypeUtil.ParseItemFamily(prop.ItemTypeId);
                                EBoomFamily weaponFamily = (EBoomFamily)weaponFamilyId;
                                // Props of the Activites and Cure families are skipped entirely.
                                // continue moves on to the next slot without queuing anything.
                                if (weaponFamily == EBoomFamily.Activites || weaponFamily == EBoomFamily.Cure)
                                {
                                    continue;
                                }
                                else if (weaponFamily == EBoomFamily.Boom || weaponFamily == EBoomFamily.NormalMonster)
                                {
                                    // Boom and NormalMonster props take the full weapon path,
                                    // including the base item lookup, which returns early for an
                                    // unknown id.
                                    LoadWeapon((int)prop.ItemTypeId);
                                }
                                else
                                {
                                    string objSrc = string.Empty;
                                    string SpawnSrc = string.Empty;
                                    if (!string.IsNullOrEmpty(objSrc))
                                    {
                                        AddDownLoadList(objSrc);
                                    }
                                    if (!string.IsNullOrEmpty(SpawnSrc))
                                    {
                                        AddDownLoadList(SpawnSrc);
                                    }
                                    // Every other family skips LoadWeapon. Its super_trap row is
                                    // read by the prop's ItemTypeId, and its objsrc is queued when
                                    // it is nonempty.
                                    var attackTable = CSVTableDB.Load("super_trap");
                                    string attackClipSrc = attackTable[(int)prop.ItemTypeId]["objsrc"];
                                    if (!string.IsNullOrEmpty(attackClipSrc))
                                    {
                                        AddDownLoadList(attackClipSrc);
                                    }
                                    // A type that is missing from weapon_effect_mapping logs an
                                    // error and yields an empty list, so the loop adds nothing.
                                    var listEffectName = GetWeaponEffectTableColumnName((int)prop.ItemTypeId);
                                    foreach (var name in listEffectName)
                                    {
                                        AddDownLoadList(name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Queues a weapon type's mesh and spawned object when it is a weapon in the Hangtool to
        /// Projectile order range. It then queues the type's super_trap clip and effect names
        /// whatever its class. itemUniqueId is the key for the base item data and also the row key
        /// in super_trap and weapon_effect_mapping.
        /// </summary>
        static void LoadWeapon(int itemUniqueId)
        {
            CSVTable table = CSVTableDB.Load("weapon_mesh");
            var baseItemInfo= CSVData.ItemBaseCsv.Instance.GetItemData((uint)itemUniqueId);
            // An unknown item id ends the method here before any URL is added, including the
            // super_trap and effect entries further down.
            if(baseItemInfo== null)
            {
                return;
            }
            // Class and order come from the base item's itemType field, not from itemUniqueId
            // itself.
            EItemClass itemClass = ItemTypeUtil.ParseItemClass(baseItemInfo.itemType);
            EEquipOrder weaponOrder = (EEquipOrder)ItemTypeUtil.ParseItemOrder(baseItemInfo.itemType);
            if (itemClass == EItemClass.Weapon)
            {
                // This is an inclusive range on enum values. Any order whose numeric value lies
                // from Hangtool to Projectile qualifies, including members declared between them.
                if (weaponOrder >= EEquipOrder.Hangtool && weaponOrder <= EEquipOrder.Projectile)
                {
                    // The weapon_mesh row is keyed by weaponMeshId from the base item data, not by
                    // the item id.
                    string objSrc = table[baseItemInfo.weaponMeshId]["objsrc"];
                    if (!string.IsNullOrEmpty(objSrc))
                    {
                        AddDownLoadList(objSrc);
                    }
                    int spawnId = CastUtil.ParseInt(table[baseItemInfo.weaponMeshId]["SpawnId"]);
                    // A SpawnId of 0 or below means there is no spawned object. Otherwise the
                    // objsrc of its sync_object row is queued.
                    if (spawnId > 0)
                    {
                        CSVTable spawnTable = CSVTableDB.Load("sync_object");
                        string SpawnSrc = spawnTable[spawnId]["objsrc"];
                        if (!string.IsNullOrEmpty(SpawnSrc))
                        {
                            AddDownLoadList(SpawnSrc);
                        }
                    }
                }
            }
            // This part runs for every item that has base data, whether or not the item passed the
            // weapon checks above.
            var superTrapTable = CSVTableDB.Load("super_trap");
            string attackClipSrc = superTrapTable[itemUniqueId]["objsrc"];
            if (!string.IsNullOrEmpty(attackClipSrc))
            {
                AddDownLoadList(attackClipSrc);
            }
            // Effect names are added one at a time. AddDownLoadList drops any name already queued
            // earlier in the stage, such as by another weapon that shares an effect.
            var listEffectName = GetWeaponEffectTableColumnName(itemUniqueId);
            foreach (var name in listEffectName)
            {
                AddDownLoadList(name);
            }
        }
        /// <summary>
        /// 获取武器特效列
        /// </summary>
        static List<string> GetWeaponEffectTableColumnName(int weaponTypeId)
        {
            // Reads a fixed sequence of effect and decal columns from the weapon's
            // weapon_effect_mapping row. It returns each nonempty value once, in column order.
            List<string> listStr = new List<string>();
            CSVTable lenovoTable = CSVTableDB.Load("weapon_effect_mapping");
            // Without a row for weaponTypeId, the error is logged and the empty list is returned,
            // so callers queue no effect names for that type.
            if (!lenovoTable.IsExistKey(weaponTypeId))
            {
                Debug.LogError("weapon_effect_mapping表中没有此id weaponTypeId =" + weaponTypeId);
                return listStr;
            }
            var lenovoRow = lenovoTable[weaponTypeId];
            // Each block below repeats one pattern: read a column, skip it if empty, and add it
            // unless an earlier column already gave the same name. Example: if bullet_fire_fxname
            // and fire_noise_fxname hold the same name, it appears once, at the bullet_fire_fxname
            // position.
            string effectSourceName = lenovoRow["airflowlasteffect"];
            if(!string.IsNullOrEmpty(effectSourceName))
            {
                if (!listStr.Contains(effectSourceName))
                {
                    listStr.Add(effectSourceName);
                }
            }
            // This duplicate check is local to this weapon's list. AddDownLoadList checks each
            // name again against the whole stage list.
            string bulletIfexname = lenovoRow["bullet_ifex_name"];
            if (!string.IsNullOrEmpty(bulletIfexname))
            {
                if (!listStr.Contains(bulletIfexname))
                {
                    listStr.Add(bulletIfexname);
                }
            }
            string bulletTraceFxname = lenovoRow["bullet_trace_fxname"];
            if (!string.IsNullOrEmpty(bulletTraceFxname))
            {
                if (!listStr.Contains(bulletTraceFxname))
                {
                    listStr.Add(bulletTraceFxname);
                }
            }
            string bulletFireFxName = lenovoRow["bullet_fire_fxname"];
            if (!string.IsNullOrEmpty(bulletFireFxName))
            {
                if (!listStr.Contains(bulletFireFxName))
                {
                    listStr.Add(bulletFireFxName);
                }
            }
            string floorRicochetNoiseFxName = lenovoRow["floor_ricochet_noise_fxname"];
            if (!string.IsNullOrEmpty(floorRicochetNoiseFxName))
            {
                if (!listStr.Contains(floorRicochetNoiseFxName))
                {
                    listStr.Add(floorRicochetNoiseFxName);
                }
            }
            string wallRicochetNoiseFxName = lenovoRow["wall_ricochet_noise_fxname"];
            if (!string.IsNullOrEmpty(wallRicochetNoiseFxName))
            {
                if (!listStr.Contains(wallRicochetNoiseFxName))
                {
                    listStr.Add(wallRicochetNoiseFxName);
                }
            }
            string ferrulleFxName = lenovoRow["ferrulle_fx_name"];
            if (!string.IsNullOrEmpty(ferrulleFxName))
            {
                if (!listStr.Contains(ferrulleFxName))
                {
                    listStr.Add(ferrulleFxName);
                }
            }
            string fireNoiseFxName = lenovoRow["fire_noise_fxname"];
            if (!string.IsNullOrEmpty(fireNoiseFxName))
            {
                if (!listStr.Contains(fireNoiseFxName))
                {
                    listStr.Add(fireNoiseFxName);
                }
            }
            string floorRicochetDecalName = lenovoRow["floor_ricochet_decal_name"];
            if (!string.IsNullOrEmpty(floorRicochetDecalName))
            {
                if (!listStr.Contains(floorRicochetDecalName))
                {
                    listStr.Add(floorRicochetDecalName);
                }
            }
            string floorRicochetFXName = lenovoRow["floor_ricochet_fxname"];
            if (!string.IsNullOrEmpty(floorRicochetFXName))
            {
                if (!listStr.Contains(floorRicochetFXName))
                {
                    listStr.Add(floorRicochetFXName);
                }
            }
            string flyNoise1FxName = lenovoRow["fly_noise1_fxname"];
            if (!string.IsNullOrEmpty(flyNoise1FxName))
            {
                if (!listStr.Contains(flyNoise1FxName))
                {
                    listStr.Add(flyNoise1FxName);
                }
            }
            string flyNoise2FxName = lenovoRow["fly_noise2_fxname"];
            if (!string.IsNullOrEmpty(flyNoise2FxName))
            {
                if (!listStr.Contains(flyNoise2FxName))
                {
                    listStr.Add(flyNoise2FxName);
                }
            }
            string flyNoise3FxName = lenovoRow["fly_noise3_fxname"];
            if (!string.IsNullOrEmpty(flyNoise3FxName))
            {
                if (!listStr.Contains(flyNoise3FxName))
                {
                    listStr.Add(flyNoise3FxName);
                }
            }
            string gunradiationFxName = lenovoRow["gunradiation_fxname"];
            if (!string.IsNullOrEmpty(gunradiationFxName))
            {
                if (!listStr.Contains(gunradiationFxName))
                {
                    listStr.Add(gunradiationFxName);
                }
            }
            string meleeFxName = lenovoRow["melee_fxname"];
            if (!string.IsNullOrEmpty(meleeFxName))
            {
                if (!listStr.Contains(meleeFxName))
                {
                    listStr.Add(meleeFxName);
                }
            }
            string moveEffect1FxName = lenovoRow["move_effect1_fxname"];
            if (!string.IsNullOrEmpty(moveEffect1FxName))
            {
                if (!listStr.Contains(moveEffect1FxName))
                {
                    listStr.Add(moveEffect1FxName);
                }
            }
            string moveEffect2FxName = lenovoRow["move_effect2_fxname"];
            if (!string.IsNullOrEmpty(moveEffect2FxName))
            {
                if (!listStr.Contains(moveEffect2FxName))
                {
                    listStr.Add(moveEffect2FxName);
                }
            }
            string moveEffect3FxName = lenovoRow["move_effect3_fxname"];
            if (!string.IsNullOrEmpty(moveEffect3FxName))
            {
                if (!listStr.Contains(moveEffect3FxName))
                {
                    listStr.Add(moveEffect3FxName);
                }
            }
            string moveEffect4FxName = lenovoRow["move_effect4_fxname"];
            if (!string.IsNullOrEmpty(moveEffect4FxName))
            {
                if (!listStr.Contains(moveEffect4FxName))
                {
                    listStr.Add(moveEffect4FxName);
                }
            }
            string track1FxName = lenovoRow["track1_fxname"];
            if (!string.IsNullOrEmpty(track1FxName))
            {
                if (!listStr.Contains(track1FxName))
                {
                    listStr.Add(track1FxName);
                }
            }
            string track2FxName = lenovoRow["track2_fxname"];
            if (!string.IsNullOrEmpty(track2FxName))
            {
                if (!listStr.Contains(track2FxName))
                {
                    listStr.Add(track2FxName);
                }
            }
            string track3FxName = lenovoRow["track3_fxname"];
            if (!string.IsNullOrEmpty(track3FxName))
            {
                if (!listStr.Contains(track3FxName))
                {
                    listStr.Add(track3FxName);
                }
            }
            string track4FxName = lenovoRow["track4_fxname"];
            if (!string.IsNullOrEmpty(track4FxName))
            {
                if (!listStr.Contains(track4FxName))
                {
                    listStr.Add(track4FxName);
                }
            }
            string wallRicochetDecalName = lenovoRow["wall_ricochet_decal_name"];
            if (!string.IsNullOrEmpty(wallRicochetDecalName))
            {
                if (!listStr.Contains(wallRicochetDecalName))
                {
                    listStr.Add(wallRicochetDecalName);
                }
            }
            string wallRicochetFxName = lenovoRow["wall_ricochet_fxname"];
            if (!string.IsNullOrEmpty(wallRicochetFxName))
            {
                if (!listStr.Contains(wallRicochetFxName))
                {
                    listStr.Add(wallRicochetFxName);
                }
            }
            string hitDecalName = lenovoRow["hit_decal_name"];
            if (!string.IsNullOrEmpty(hitDecalName))
            {
                if (!listStr.Contains(hitDecalName))
                {
                    listStr.Add(hitDecalName);
                }
            }
            // First-person and third-person columns are read as separate entries. If both name the
            // same asset, only the first one read is kept.
            string human1PFxName = lenovoRow["human_1p_fxname"];
            if (!string.IsNullOrEmpty(human1PFxName))
            {
                if (!listStr.Contains(human1PFxName))
                {
                    listStr.Add(human1PFxName);
                }
            }
            string human3PFxName = lenovoRow["human_3p_fxname"];
            if (!string.IsNullOrEmpty(human3PFxName))
            {
                if (!listStr.Contains(human3PFxName))
                {
                    listStr.Add(human3PFxName);
                }
            }
            string noneCharHitDecalName = lenovoRow["noncharhit_decal_name"];
            if (!string.IsNullOrEmpty(noneCharHitDecalName))
            {
                if (!listStr.Contains(noneCharHitDecalName))
                {
                    listStr.Add(noneCharHitDecalName);
                }
            }
            string nonCharHitFxName = lenovoRow["noncharhit_fxname"];
            if (!string.IsNullOrEmpty(nonCharHitFxName))
            {
                if (!listStr.Contains(nonCharHitFxName))
                {
                    listStr.Add(nonCharHitFxName);
                }
            }
            // Column keys are used exactly as spelled here, such as hit_npc1P_fxname and
            // hit_defaut_fxname. Changing a key string changes which column of the row is read.
            string hit_npc1P_fxname = lenovoRow["hit_npc1P_fxname"];
            if (!string.IsNullOrEmpty(hit_npc1P_fxname))
            {
                if (!listStr.Contains(hit_npc1P_fxname))
                {
                    listStr.Add(hit_npc1P_fxname);
                }
            }
            string hit_npc3P_fxname = lenovoRow["hit_npc3P_fxname"];
            if (!string.IsNullOrEmpty(hit_npc3P_fxname))
            {
                if (!listStr.Contains(hit_npc3P_fxname))
                {
                    listStr.Add(hit_npc3P_fxname);
                }
            }
            string hit_animal_1P_fxname = lenovoRow["hit_animal_1P_fxname"];
            if (!string.IsNullOrEmpty(hit_animal_1P_fxname))
            {
                if (!listStr.Contains(hit_animal_1P_fxname))
                {
                    listStr.Add(hit_animal_1P_fxname);
                }
            }
            string hit_animal_3P_fxname = lenovoRow["hit_animal_3P_fxname"];
            if (!string.IsNullOrEmpty(hit_animal_3P_fxname))
            {
                if (!listStr.Contains(hit_animal_3P_fxname))
                {
                    listStr.Add(hit_animal_3P_fxname);
                }
            }
            string hit_machine_1P_fxname = lenovoRow["hit_machine_1P_fxname"];
            if (!string.IsNullOrEmpty(hit_machine_1P_fxname))
            {
                if (!listStr.Contains(hit_machine_1P_fxname))
                {
                    listStr.Add(hit_machine_1P_fxname);
                }
            }
            string hit_machine_3P_fxname = lenovoRow["hit_machine_3P_fxname"];
            if (!string.IsNullOrEmpty(hit_machine_3P_fxname))
            {
                if (!listStr.Contains(hit_machine_3P_fxname))
                {
                    listStr.Add(hit_machine_3P_fxname);
                }
            }
            string hit_defaut_fxname = lenovoRow["hit_defaut_fxname"];
            if (!string.IsNullOrEmpty(hit_defaut_fxname))
            {
                if (!listStr.Contains(hit_defaut_fxname))
                {
                    listStr.Add(hit_defaut_fxname);
                }
            }
            string bloodfxname = lenovoRow["bloodfxname"];
            if (!string.IsNullOrEmpty(bloodfxname))
            {
                if (!listStr.Contains(bloodfxname))
                {
                    listStr.Add(bloodfxname);
                }
            }
            // These track columns are read in addition to track1_fxname to track4_fxname above. A
            // value equal to one already listed collapses into the earlier entry.
            string firsttrackfxname = lenovoRow["firsttrackfxname"];
            if (!string.IsNullOrEmpty(firsttrackfxname))
            {
                if (!listStr.Contains(firsttrackfxname))
                {
                    listStr.Add(firsttrackfxname);
                }
            }
            string secondtrackfxname = lenovoRow["secondtrackfxname"];
            if (!string.IsNullOrEmpty(secondtrackfxname))
            {
                if (!listStr.Contains(secondtrackfxname))
                {
                    listStr.Add(secondtrackfxname);
                }
            }
            string thirdtrackfxname = lenovoRow["thirdtrackfxname"];
            if (!string.IsNullOrEmpty(thirdtrackfxname))
            {
                if (!listStr.Contains(thirdtrackfxname))
                {
                    listStr.Add(thirdtrackfxname);
                }
            }
            string infiretrackfxname = lenovoRow["infiretrackfxname"];
            if (!string.IsNullOrEmpty(infiretrackfxname))
            {
                if (!listStr.Contains(infiretrackfxname))
                {
                    listStr.Add(infiretrackfxname);
                }
            }
            string runeffect1fxname = lenovoRow["runeffect1fxname"];
            if (!string.IsNullOrEmpty(runeffect1fxname))
            {
                if (!listStr.Contains(runeffect1fxname))
                {
                    listStr.Add(runeffect1fxname);
                }
            }
            string runeffect2fxname = lenovoRow["runeffect2fxname"];
            if (!string.IsNullOrEmpty(runeffect2fxname))
            {
                if (!listStr.Contains(runeffect2fxname))
                {
                    listStr.Add(runeffect2fxname);
                }
            }
            string runeffect3fxname = lenovoRow["runeffect3fxname"];
            if (!string.IsNullOrEmpty(runeffect3fxname))
            {
                if (!listStr.Contains(runeffect3fxname))
                {
                    listStr.Add(runeffect3fxname);
                }
            }
            string firefxname = lenovoRow["firefxname"];
            if (!string.IsNullOrEmpty(firefxname))
            {
                if (!listStr.Contains(firefxname))
                {
                    listStr.Add(firefxname);
                }
            }
            string inwaterfxname = lenovoRow["inwaterfxname"];
            if (!string.IsNullOrEmpty(inwaterfxname))
            {
                if (!listStr.Contains(inwaterfxname))
                {
                    listStr.Add(inwaterfxname);
                }
            }
            string boomair1fxname = lenovoRow["boomair1fxname"];
            if (!string.IsNullOrEmpty(boomair1fxname))
            {
                if (!listStr.Contains(boomair1fxname))
                {
                    listStr.Add(boomair1fxname);
                }
            }
            string boomair2fxname = lenovoRow["boomair2fxname"];
            if (!string.IsNullOrEmpty(boomair2fxname))
            {
                if (!listStr.Contains(boomair2fxname))
                {
                    listStr.Add(boomair2fxname);
                }
            }
            string boomace1fxname = lenovoRow["boomace1fxname"];
            if (!string.IsNullOrEmpty(boomace1fxname))
            {
                if (!listStr.Contains(boomace1fxname))
                {
                    listStr.Add(boomace1fxname);
                }
            }
            string boomace2fxname = lenovoRow["boomace2fxname"];
            if (!string.IsNullOrEmpty(boomace2fxname))
            {
                if (!listStr.Contains(boomace2fxname))
                {
                    listStr.Add(boomace2fxname);
                }
            }
            string boom_ok_decal = lenovoRow["boom_ok_decal"];
            if (!string.IsNullOrEmpty(boom_ok_decal))
            {
                if (!listStr.Contains(boom_ok_decal))
                {
                    listStr.Add(boom_ok_decal);
                }
            }
            string boom_bad_decal = lenovoRow["boom_bad_decal"];
            if (!string.IsNullOrEmpty(boom_bad_decal))
            {
                if (!listStr.Contains(boom_bad_decal))
                {
                    listStr.Add(boom_bad_decal);
                }
            }
            // The extra1 to extra11 columns follow the same pattern as every other column.
            // Supporting another column means adding another block before the return.
            string extra1FxName = lenovoRow["extra1_fxname"];
            if (!string.IsNullOrEmpty(extra1FxName))
            {
                if (!listStr.Contains(extra1FxName))
                {
                    listStr.Add(extra1FxName);
                }
            }
            string extra2FxName = lenovoRow["extra2_fxname"];
            if (!string.IsNullOrEmpty(extra2FxName))
            {
                if (!listStr.Contains(extra2FxName))
                {
                    listStr.Add(extra2FxName);
                }
            }
            string extra3FxName = lenovoRow["extra3_fxname"];
            if (!string.IsNullOrEmpty(extra3FxName))
            {
                if (!listStr.Contains(extra3FxName))
                {
                    listStr.Add(extra3FxName);
                }
            }
            string extra4FxName = lenovoRow["extra4_fxname"];
            if (!string.IsNullOrEmpty(extra4FxName))
            {
                if (!listStr.Contains(extra4FxName))
                {
                    listStr.Add(extra4FxName);
                }
            }
            string extra5FxName = lenovoRow["extra5_fxname"];
            if (!string.IsNullOrEmpty(extra5FxName))
            {
                if (!listStr.Contains(extra5FxName))
                {
                    listStr.Add(extra5FxName);
                }
            }
            string extra6FxName = lenovoRow["extra6_fxname"];
            if (!string.IsNullOrEmpty(extra6FxName))
            {
                if (!listStr.Contains(extra6FxName))
                {
                    listStr.Add(extra6FxName);
                }
            }
            string extra7FxName = lenovoRow["extra7_fxname"];
            if (!string.IsNullOrEmpty(extra7FxName))
            {
                if (!listStr.Contains(extra7FxName))
                {
                    listStr.Add(extra7FxName);
                }
            }
            string extra8FxName = lenovoRow["extra8_fxname"];
            if (!string.IsNullOrEmpty(extra8FxName))
            {
                if (!listStr.Contains(extra8FxName))
                {
                    listStr.Add(extra8FxName);
                }
            }
            string extra9FxName = lenovoRow["extra9_fxname"];
            if (!string.IsNullOrEmpty(extra9FxName))
            {
                if (!listStr.Contains(extra9FxName))
                {
                    listStr.Add(extra9FxName);
                }
            }
            string extra10FxName = lenovoRow["extra10_fxname"];
            if (!string.IsNullOrEmpty(extra10FxName))
            {
                if (!listStr.Contains(extra10FxName))
                {
                    listStr.Add(extra10FxName);
                }
            }
            string extra11FxName = lenovoRow["extra11_fxname"];
            if (!string.IsNullOrEmpty(extra11FxName))
            {
                if (!listStr.Contains(extra11FxName))
                {
                    listStr.Add(extra11FxName);
                }
            }
            // Each call builds a new list, so no state is carried from one weapon type to the
            // next.
            return listStr;
        }
    }
}
