/*
 * Collects the asset bundle paths that a level needs and passes them to ObjCache in four chained
 * batches: the player's carried weapons, the level's monsters, the equipment in the player's prop
 * slots, and then the shared effects that match the level. Every collector appends to the one
 * static DownLoadUrlList through AddDownLoadList, which skips duplicates. Each stage clears that
 * list and fills it again inside the previous batch's finish callback, so no two stages fill it at
 * once. All data comes from CSV tables read through CSVTableBundle, and the caller's notify runs
 * only when the last batch finishes.
 */
using System.Collections.Generic;
using CSVData;
using GameBase;
using Gameplay;
using UnityEngine;
using CSVPath;

namespace ResKit
{
    /// <summary>
    /// 游戏玩法资源加载
    /// </summary>
    public class GamePlayResLoad
    {
        //静态加载列表类

        private static List<string> DownLoadUrlList = new List<string>();

        //武器技能效果表中需要加载的列
        private static readonly string[] WeaponEffectColumnNames = new string[]
        {
            "atkpownerbundleid",//玩家ab包路径
            "atkntbundleid",//敌人ab包路径
            "layercasefile",//层选择器
            "attacktreeurl",//技能释放特效结果
            "attackinteresturl",//技能命中效果
            "bombattackurl",//暴击特效
            "bombattackurl2",
            "bombattackurl3",
            "bombattackurl4",
            "bombattackurl5",
            "atktreeteleurl",//重击特效
            "atkinteresturl",//命中效果
            "atkresulturl",//受击结果
            "atkresulturl2",
            "atkresulturl3",
            "beatresulturl",
            "beatresulturl2",
            "beatresulturl3",
            "beatresulturl4",
            "faultresulturl",
            "specialurl",//武器特效结果
            "specialurl2",
            "specialurl3",
            "specialurl4",
            "specialurl5"
        };

        //-----------------加载方法-------------
        /// <summary>
        /// 开始加载
        /// </summary>
        /// <param name="outlandId">关卡Id</param>
        /// <param name="notify">全部下载完成回调</param>
        public static void StartLoad(int outlandId, uint outlandLevelId,OnAllLoadFinish notify)
        {
            //清空缓存队列
            DownLoadUrlList.Clear();

            //加载武器信息
            StartLoadWeapon();

            // ObjCache gets a ToArray copy, so clearing the list in the next stage does not change
            // this batch's input. ObjCache.StartDownload drops uris that are already in its cache,
            // and when none are left it calls the callback at once, so an empty stage passes
            // straight on to the next.
            ObjCache.StartDownload(DownLoadUrlList.ToArray(), ()=>
            {
                //清空缓存队列
                DownLoadUrlList.Clear();

                //加载关卡怪物
                StartLoadNpc(outlandLevelId);

                // The monster list is built only here, after the weapon batch has finished. The
                // same clear, fill and snapshot pattern repeats for the robot stage and the effect
                // stage.
                ObjCache.StartDownload(
                DownLoadUrlList.ToArray(),
                () =>
                {
                    //清空缓存队列
                    DownLoadUrlList.Clear();

                    //加载好友机器人相关
                    SartLoadRobot();

                    //开始加载资源
                    ObjCache.StartDownload(
                        DownLoadUrlList.ToArray(),
                        () =>
                        {
                            //清空缓存队列
                            DownLoadUrlList.Clear();

                            //加载公共特效
                            foreach (CSVTable.RowData item in CSVTableBundle.Load(CSVPath.CSVPathUtil.effectfileUrl).Records)
                            {
                                // ParseInt falls back to 0 when the cell is missing or not a
                                // number. Such rows are then treated as shared by every level.
                                int outland_id = CastUtil.ParseInt(item["outlandid"], 0);
                                // Keeps rows that are shared (0) or that belong to this level. For
                                // example, with outlandId 5, rows with outlandid 0 or 5 are kept
                                // and a row with 3 is skipped.
                                if (outland_id == 0 || outland_id == outlandId)
                                {
                                    string currentUrl = item["url"];
                                    if (!string.IsNullOrEmpty(currentUrl))
                                    {
                                        AddDownLoadList(currentUrl);
                                    }
                                }
                            }
                            //开始加载资源
                            ObjCache.StartDownload(DownLoadUrlList.ToArray(), notify, null, ObjCache.CacheType.Forever, ABContainer.GetABPathType(ResGroup.CharEffect));
                        }, null, ObjCache.CacheType.Forever, ABContainer.GetABPathType(ResGroup.CharEffect));
                }, null, ObjCache.CacheType.Forever, ABContainer.GetABPathType(ResGroup.CharEffect));
            }, null, ObjCache.CacheType.Forever, ABContainer.GetABPathType(ResGroup.CharEffect));
        }

        //添加队列并且去除重复
        private static void AddDownLoadList(string url)
        {
            // The linear Contains check keeps each url in the order it was first added, so each
            // batch holds distinct urls.
            if (!DownLoadUrlList.Contains(url))
            {
                DownLoadUrlList.Add(url);
            }
        }

        //主角携带武器加载
        private static void StartLoadWeapon()
        {
            //获取主角
            Pawn master = PlayerController.TheController.MyPawn as Pawn;

            // Each carried weapon is looked up by its item type id. LoadWeapon does all the table
            // reads.
            foreach (Weapon weapon in master.CarryWeapons)
            {
                LoadWeapon(weapon.ItemWeapon.ItemTypeId);
            }
        }

        //关卡怪物加载
        private static void StartLoadNpc(uint outlandLevelId)
        {
            // The uint level id is cast to int for the lookup. If no data exists for the level,
            // item is null, the id list below stays empty and this stage adds nothing.
            NpcStepListData item = NpcStepList.Instance.GetNpcStepListDataByOutlandLevelId((int)outlandLevelId);
            // Holds distinct npc type ids from both the normal and the elite spawn lists, so the
            // table reads below run once per monster type.
            List<uint> npcTypeIdTempList = new List<uint>();
            if (item != null)
            {
                //普通怪
                foreach (GenNpcData npcDataItem in item.NormalNpcList)
                {
                    if (!npcTypeIdTempList.Contains(npcDataItem.NpcId))
                    {
                        npcTypeIdTempList.Add(npcDataItem.NpcId);
                    }
                }
            }

            if (item != null)
            {
                //精英怪
                foreach (GenNpcData npcDataItem in item.EliteNpcList)
                {
                    if (!npcTypeIdTempList.Contains(npcDataItem.NpcId))
                    {
                        npcTypeIdTempList.Add(npcDataItem.NpcId);
                    }
                }
            }

            //加载该关卡怪物相关信息
            foreach (uint npcTypeId in npcTypeIdTempList)
            {
                //使用Npc获取武器，
                CSVTable npcTableInfo = CSVTableBundle.Load(CSVPathUtil.NpcTableUrl);

                //根据npcid查询武器id
                int meleeWeaponTypeId = CastUtil.ParseInt(npcTableInfo[(int)npcTypeId]["meleeweapontypeid"], 0);
                // Each lookup takes one id column from the npc row and then reads the url from a
                // second table. An id that fails to parse becomes 0, and row 0 of that table is
                // read.
                CSVTable meleeWeaponInfo = CSVTableBundle.Load(CSVPathUtil.MeleeWeaponInofUrl);
                string melwwWeaponPath = meleeWeaponInfo[meleeWeaponTypeId]["url"];
                // Empty paths are dropped here. AddDownLoadList itself accepts any string.
                if (!string.IsNullOrEmpty(melwwWeaponPath))
                {
                    AddDownLoadList(melwwWeaponPath);
                }

                //远程武器信息
                int rangeWeaponTypeId = CastUtil.ParseInt(npcTableInfo[((int)npcTypeId)]["rangedweapontypeid"], 0);
                CSVTable rangeWeaponInfo = CSVTableBundle.Load(CSVPathUtil.RangeWeaponInofUrl);
                string rangeWeaponPath = rangeWeaponInfo[rangeWeaponTypeId]["url"];
                if (!string.IsNullOrEmpty(rangeWeaponPath))
                {
                    AddDownLoadList(rangeWeaponPath);
                }

                //从武器资源表找到ab包路径名(武器ab包)
                int npcResTypeId = CastUtil.ParseInt(npcTableInfo[(int)npcTypeId]["resourcetypeid"], 0);
                CSVTable npcResInfo = CSVTableBundle.Load(CSVPathUtil.NpcResourceUrl);
                // The npc's own model bundle comes from the resource table through resourcetypeid.
                string currentAbPath = npcResInfo[npcResTypeId]["url"];
                if (!string.IsNullOrEmpty(currentAbPath))
                {
                    AddDownLoadList(currentAbPath);
                }

                //动画ab包
                int animBundleId = CastUtil.ParseInt(npcTableInfo[((int)npcTypeId)]["animbundleid"], 0);
                CSVTable npcAnimInfo = CSVTableBundle.Load(CSVPathUtil.NpcAnimBundleUrl);
                // One row of the animation table supplies up to five files: the clip file and four
                // selector or manager files. Each is added only if it is not empty.
                string animFilePath = npcAnimInfo[animBundleId]["filepath"];   //动画片
                if (!string.IsNullOrEmpty(animFilePath))
                {
                    AddDownLoadList(animFilePath);
                }
                string slotCaseFilePath = npcAnimInfo[animBundleId]["slotclipcasefile"];//slot剪辑选择器 
                if (!string.IsNullOrEmpty(slotCaseFilePath))
                {
                    AddDownLoadList(slotCaseFilePath);
                }
                string animClipCaseFilePath = npcAnimInfo[animBundleId]["animclipcasefile"];//动画剪辑选择器
                if (!string.IsNullOrEmpty(animClipCaseFilePath))
                {
                    AddDownLoadList(animClipCaseFilePath);
                }
                string orbitMnagerFilePath = npcAnimInfo[animBundleId]["orbitmnagerfile"];//操作管理器
                if (!string.IsNullOrEmpty(orbitMnagerFilePath))
                {
                    AddDownLoadList(orbitMnagerFilePath);
                }
                string layerCaseFilePath = npcAnimInfo[animBundleId]["layercasefile"];//层选择器
                if (!string.IsNullOrEmpty(layerCaseFilePath))
                {
                    AddDownLoadList(layerCaseFilePath);
                }
            }
        }

        //机器人加载
        private static void SartLoadRobot()
        {
            //获取主角
            Pawn master = PlayerController.TheController.MyPawn as Pawn;

            // The prop container is checked first because a player may carry none. In that case
            // the robot stage adds nothing, and its batch finishes at once as an empty list.
            if (master.CarryProps != null) //需要判断是否存在道具
            {
                //机器人的装备需要加载
                for (int i = (int)PropsContainer.PropSlot.ACTIVESKILL1; i <= (int)PropsContainer.PropSlot.CHANGEEQUIP2; i++)
                {
                    //获取item
                    Prop prop = master.CarryProps.GetProp((PropsContainer.PropSlot)i);

                    if (prop != null)
                    {

                        // The class, order and family are all taken from the item type id. Only
                        // items that are wEquip with the weapon order go further.
                        EItemClass itemClass = ItemTypeUtil.ParseItemClass(prop.ItemTypeId);

                        if (itemClass == EItemClass.wEquip) //武器
                        {
                            //武器order
                            EPropOrder itemOrder = (EPropOrder)ItemTypeUtil.ParseItemOrder(prop.ItemTypeId);

                            if (itemOrder == EPropOrder.weapon) //近战
                            {
                                //武器类型
                                EBoomFamily boomFamily = (EBoomFamily)ItemTypeUtil.ParseItemFamily(prop.ItemTypeId);
                                // Melee and punch families add nothing in this stage.
                                if (boomFamily == EBoomFamily.SMELEE || boomFamily == EBoomFamily.SPUNCH)//近身 拳头
                                {
                                }
                                else if (boomFamily == EBoomFamily.SPURPOSE || boomFamily == EBoomFamily.SFITNESS) //专用武器 | 器械
                                {
                                    // Purpose and fitness families use the same path as carried
                                    // weapons, which also checks the item base table.
                                    LoadWeapon((int)prop.ItemTypeId);
                                }
                                else
                                {
                                    //技能物品icon
                                    string currSkillUrl = string.Empty;//额外的icon
                                    string currSkillUrl2 = string.Empty;//装备中的icon

                                    //添加缓存队列
                                    if (!string.IsNullOrEmpty(currSkillUrl))
                                    {
                                        AddDownLoadList(currSkillUrl);
                                    }
                                    if (!string.IsNullOrEmpty(currSkillUrl2))
                                    {
                                        AddDownLoadList(currSkillUrl2);
                                    }

                                    //特效物品
                                    CSVTable specialInfo = CSVTableBundle.Load(CSVPath.CSVPathUtil.SpecialItemInfoUrl);
                                    // For the remaining families, the special item and the effect
                                    // columns are read directly by item type id, without the item
                                    // base check that LoadWeapon makes.
                                    string specialEffectUrl = specialInfo[(int)prop.ItemTypeId]["url"];//特效物品模型路径  需要缓存
                                    if (!string.IsNullOrEmpty(specialEffectUrl))
                                    {
                                        AddDownLoadList(specialEffectUrl);
                                    }

                                    //加载武器效果
                                    List<string> weaponEffect = GetWeaponEffectTableColumnName((int)prop.ItemTypeId);
                                    foreach (string effectUrl in weaponEffect)
                                    {
                                        AddDownLoadList(effectUrl);
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        //武器加载
        private static void LoadWeapon(int itemUniqueId)
        {
            //通过武器获取对应的url
            CSVTable weaponItemInfo = CSVTableBundle.Load(CSVPathUtil.WeaponInofUrl);

            //从物品表item_itembase.csv中查询实例
            ItemBaseData item = ItemBaseCsv.Instance.GetItemData(((uint)itemUniqueId));
            // An id that is not in the item base table returns before anything is added, including
            // the special item and effect urls further down.
            if (item == null)
            {
                return;
            }
            EItemClass itemClass = ItemTypeUtil.ParseItemClass(item.itemTypeId);
            // The order value is cast to EEquipOrder, while the robot stage casts the same kind of
            // value to EPropOrder.
            EEquipOrder order = (EEquipOrder)ItemTypeUtil.ParseItemOrder(item.itemTypeId);


            // This range test depends on the numeric order of EEquipOrder: every order from
            // belongMelee through belongFitness, both included, is read from the weapon table.
            if (itemClass == EItemClass.wEquip && order >= EEquipOrder.belongMelee && order <= EEquipOrder.belongFitness)
            {
                //只有近战、远程，引导泳衣需要挂点   器械没有需要加载的资源

                //特效资料表获取特效名
                string currentUrl = weaponItemInfo[item.wEquipType]["url"];//武器模型路径
                if (!string.IsNullOrEmpty(currentUrl))
                {
                    AddDownLoadList(currentUrl);
                }

                // An effect id of 0, which is also what a missing or non-numeric cell gives, means
                // no effect row is read.
                int currentEffectTypeId = CastUtil.ParseInt(weaponItemInfo[item.wEquipType]["effectresourceid"], 0);
                if (currentEffectTypeId > 0)
                {
                    CSVTable effectInfo = CSVTableBundle.Load(CSVPathUtil.EffectInfoUrl);
                    string currentEffectUrl = effectInfo[currentEffectTypeId]["url"];
                    if (!string.IsNullOrEmpty(currentEffectUrl))
                    {
                        AddDownLoadList(currentEffectUrl);
                    }
                }
            }

            //特效物品
            CSVTable specialInfo = CSVTableBundle.Load(CSVPathUtil.SpecialItemInfoUrl);
            // The special item table is keyed by the item id itself. It is read for every known
            // item, whatever its class or order.
            string specialEffectUrl = specialInfo[itemUniqueId]["url"];//特效物品模型路径  需要缓存
            //添加缓存队列
            if (!string.IsNullOrEmpty(specialEffectUrl))
            {
                AddDownLoadList(specialEffectUrl);
            }

            //加载武器效果
            List<string> weaponEffect = GetWeaponEffectTableColumnName(itemUniqueId);
            foreach (string effectUrl in weaponEffect)
            {
                AddDownLoadList(effectUrl);
            }
        }


        //加载机器人相关武器
        private static void LoadFriendAi()
        {
            //主角武器
            int[] myWeaponArray = new int[] { 12011 };
            //NPC武器
            int[] npcTypeArray = new int[] { };

            //处理玩家武器 
            foreach (int itemId in myWeaponArray)
            {
                // Each fixed id goes through the same table chain as a carried weapon.
                LoadWeapon(itemId);
            }

            //处理机器人相关
            foreach (int npcType in npcTypeArray)
            {
                CharTemplateCsv.CharTemplateData data = CharTemplateCsv.Instance.GetDataById(npcType);
                // Adds the template's mesh url for each npc type in the array.
                AddDownLoadList(data.MeshUrl);
            }
        }

        //获得武器技能能效果表列名
        private static List<string> GetWeaponEffectTableColumnName(int weaponTypeId)
        {
            // Gathers the effect urls for one weapon, reading the columns in the order of
            // WeaponEffectColumnNames.
            List<string> returnData = new List<string>();

            //从武器技能效果表获取对应url
            CSVTable skillEffectInfo = CSVTableBundle.Load(CSVPathUtil.WeaponSkillEffectUrl);
            foreach (string columnName in WeaponEffectColumnNames)
            {
                string url = skillEffectInfo[weaponTypeId][columnName];
                // Empty cells are dropped, and a url repeated across several columns is kept once.
                // For example, if bombattackurl and bombattackurl2 both hold the same path, it is
                // listed once.
                if (!string.IsNullOrEmpty(url) && !returnData.Contains(url))
                {
                    returnData.Add(url);
                }
            }

            // The caller still passes each url through AddDownLoadList, which also removes repeats
            // across the whole batch.
            return returnData;
        }
    }
}
