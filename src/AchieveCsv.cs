/*
 * Reads the achievement table once into a lazily built singleton and links achievements into
 * groups along their parent chains. load turns each row into an AchieveData keyed by AchieveId,
 * then GenerateGroup walks every entry. A root gets a new AchieveGroup through CreateGroup, and a
 * child is appended to its parent's group through AddPostAchieve, which recurses up the chain
 * first. Each group is registered in groups when it is created. Its members are later checked
 * against the current player's achievement records to get a state, a finished flag or a star
 * count.
 */
using System.Collections.Generic;

/// <summary>
/// 成就
/// </summary>
public class AchieveCsv
{
    /// <summary>
    /// Holds the loaded singleton; it stays null until the first Instance read.
    /// </summary>
    private static AchieveCsv mInstance = null;
    string tableName = Gameplay.StringTable.Get(2990);
    /// <summary>
    /// Keyed by AchieveId; the Dictionary.Add in load throws ArgumentException on a repeated id.
    /// </summary>
    Dictionary<uint, AchieveData> achieves = new Dictionary<uint, AchieveData>();
    /// <summary>
    /// Every group that CreateGroup makes, in creation order; GetAchieveGroups hands out this same
    /// list, not a copy.
    /// </summary>
    List<AchieveGroup> groups = new List<AchieveGroup>();


    /// <summary>
    /// 成就类数据
    /// </summary>
    public class AchieveData
    {
        /// <summary>
        /// Null until CreateGroup or a parent's AddPostAchieve sets it; all members of one chain
        /// share one instance.
        /// </summary>
        public AchieveGroup Group;
        public uint AchieveId;                //成就Id
        public uint CounterId;                //计数器id
        public uint ParentAchieveId;          //父成就
        /// <summary>
        /// 成就名称
        /// </summary>
        public string AchieveName;
        public string AchieveDesc;            //成就描述
        public uint AchieveScore;             //成就值

        public uint RewardEnergy;             //能量点奖励
        public uint RewardCoin;               //金币奖励
        public uint RewardMoney;              //人民币奖励
        public uint RewardId;                 //奖励隐含内容
        public uint JumpType;                   //跳转系统
		public uint JumpParam;                  //跳转参数
		public string TaskIcon;                  //图标
         
        
        /// <summary>
        /// 获得奖励数量
        /// </summary>
        /// <returns></returns>
        public uint GetRewardNumber()
        {
            // Returns the energy amount if it exceeds its constant-table threshold, otherwise the
            // coin amount if that exceeds another, otherwise the money amount.
            if (RewardEnergy > (uint)(Gameplay.ConstantTable.GetInt(11500)))
                return RewardEnergy;
            else if (RewardCoin > (uint)(Gameplay.ConstantTable.GetInt(11504)))
                return RewardCoin;
            else
                return RewardMoney;
        }
        public bool IsCompleted()
        {
            return false;
        }
        /// <summary>
        /// 创建折叠动画效果的成就组
        /// </summary>
        public void CreateGroup()
        {
            // Makes repeat calls do nothing, so an achievement never gets a second group and no
            // group is registered twice.
            if (Group != null)
                return;
            Group = new AchieveGroup();

            Group.Add(this);

            // During load this reaches the object being loaded, because Instance assigns mInstance
            // before calling load.
            AchieveCsv.Instance.AddGroup(Group);
        }

        private AchieveData FindParent()
        {
            // Returns null when no row has the parent id, and the AddPostAchieve call on it then
            // throws NullReferenceException.
            return AchieveCsv.Instance.GetDataByAchieveId(ParentAchieveId);
        }

        /// <summary>
        /// 将目标成就时做为该成就的后续
        /// </summary>
        /// <param name="data"></param>
        public void AddPostAchieve(AchieveData data)
        {
           
            // If this achievement has no group yet, one is found first. For a chain A→B→C reached
            // at C, B asks A to add B; A creates group [A], B joins it as [A,B], then C is
            // appended as [A,B,C].
            if (Group == null)
            {
                if (IsHasParent())//如果有父成就则用父成就的栈
                {
                    FindParent().AddPostAchieve(this);
                }
                else
                {
                    CreateGroup();
                }


            }
          
            // Because the recursion above runs first, a parent always sits before its descendants
            // in Achieves.
            Group.Add(data);
          
            data.Group = Group;
             


        }

       
        /// <summary>
        /// 初始化时判断是否有父成就
        /// </summary>
        /// <returns></returns>
        public bool IsHasParent()
        {
            // The result depends only on whether ParentAchieveId equals one constant-table value,
            // turned into 0 or 1 and compared with a second constant-table value.
            return ((int)ParentAchieveId == Gameplay.ConstantTable.GetInt(11512) ? 1 : 0) == Gameplay.ConstantTable.GetInt(11516);
        }

    }

    /// <summary>
    /// 成就组
    /// </summary>
    public class AchieveGroup : IEndlessDataProvider
    {
        /// <summary>
        /// 组里面的成就
        /// </summary>
        public List<AchieveData> Achieves = new List<AchieveData>();
        /// <summary>
        /// 获当前成就组中最后成就的状态.
        /// </summary>
        /// <returns></returns>
        public ETaskState GetFinalAchieveState()
        {
            // An empty group answers NoExit without reading the player's records.
            if (Achieves.Count == 0)
                return ETaskState.NoExit;

            // Reads the member at Count minus a constant-table value, which throws
            // ArgumentOutOfRangeException if that index falls outside the list.
            CharacterAchieveData.Achieve t_Achieve = Gameplay.GameContext.GetPlayer().GetAchieveData(Achieves[Achieves.Count - Gameplay.ConstantTable.GetInt(11524)].AchieveId);

            // The player has no record for that achievement yet.
            if (t_Achieve == null)
                return ETaskState.NoFinsh;

            return t_Achieve.State;
        
        }
        /// <summary>
        /// 获当前成就组中是否有可以完成的成就.
        /// </summary>
        /// <returns></returns>
        public bool HasFinishedAchieve() 
        {
            if (Achieves.Count == 0)
                return false;
            
            // Start and stride come from the constant table. Members with no player record are
            // skipped, and the first member in state Finish or HaveSubmit ends the search with
            // true.
            for (int i = Gameplay.ConstantTable.GetInt(11536); i < Achieves.Count; i += Gameplay.ConstantTable.GetInt(11556))
            {
                
                CharacterAchieveData.Achieve t_Achieve = Gameplay.GameContext.GetPlayer().GetAchieveData(Achieves[i].AchieveId);
                
                if (t_Achieve != null && t_Achieve.State == ETaskState.Finish)
                {
                    return true;
                }
                if (t_Achieve != null && t_Achieve.State == ETaskState.HaveSubmit)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获得成就组的总星星数
        /// </summary>
        /// <returns></returns>
        public uint GetStars()
        {
            // Starts from a constant-table value and adds another constant-table value for each
            // visited member whose IsCompleted returns true.
            uint star = (uint)(Gameplay.ConstantTable.GetInt(11564));
            for (int i = Gameplay.ConstantTable.GetInt(11568); i < Achieves.Count; i += Gameplay.ConstantTable.GetInt(11576))
            {
                if (Achieves[i].IsCompleted())
                {
                    star += (uint)(Gameplay.ConstantTable.GetInt(11572));
                }
                
            }
            return star;
        }
        /// <summary>
        /// 按逻辑顺序将成就依次加入组
        /// </summary>
        /// <param name="data"></param>
        public void Add(AchieveData data)
        {
            // Keeps call order; AddPostAchieve calls this only after a parent is already in the
            // group.
            Achieves.Add(data);
        }

        public object GetData()
        {
            return this;
        }
    }

    public static AchieveCsv Instance
    {
        get
        {
            // The first read constructs and loads; later reads return the same object.
            if (mInstance == null)
            {
                // Assigned before load runs, so the Instance calls that CreateGroup and FindParent
                // make during loading return this half-built object instead of building another
                // one.
                mInstance = new AchieveCsv();
                mInstance.load();
            }
            return mInstance;
        }
    }
    private void load()
    {
        CSVTable table = CSVTableBundle.Load(tableName);
        foreach (CSVTable.RowData var_Row in table.Records)
        {

            // Only the id, parent, score, reward id and icon come from the row; the column names
            // are string-table entries.
            AchieveData temp = new AchieveData
            {
                AchieveId = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(2889)], (uint)Gameplay.ConstantTable.GetInt(11484)),
                ParentAchieveId = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(2908)], (uint)Gameplay.ConstantTable.GetInt(11488)),
                AchieveScore = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(2933)],(uint)Gameplay.ConstantTable.GetInt(11492)),

                RewardId = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(2956)], (uint)Gameplay.ConstantTable.GetInt(11496)),
                TaskIcon = var_Row[Gameplay.StringTable.Get(2973)]
                
            };

            // Name and description come from TaskTemplate by id, not from this table.
            temp.AchieveName = TaskTemplate.Instance.GetAchieveDataById(temp.AchieveId).Name;
            temp.AchieveDesc = TaskTemplate.Instance.GetAchieveDataById(temp.AchieveId).Description;
            achieves.Add(temp.AchieveId, temp);

        }
        // Grouping runs only after every row is stored, because parent lookups need the parent's
        // entry present.
        GenerateGroup();
    }
    /// <summary>
    /// 创造成就栈以及将相应的成就加入栈
    /// </summary>
    private void GenerateGroup()
    {
        foreach (AchieveData var_Index in achieves.Values)
        {
            // This entry already joined a group through an earlier recursion, so it is skipped.
            if (var_Index.Group != null)
            {
                continue;
            }
            else if (var_Index.IsHasParent())
            {
                // Unlike FindParent, the indexer throws KeyNotFoundException when the parent id
                // has no row.
                achieves[var_Index.ParentAchieveId].AddPostAchieve(var_Index);
            }
            else
            {
                var_Index.CreateGroup();
            }
        }
    }

    /// <summary>
    /// 增加一组
    /// </summary>
    /// <param name="group"></param>
    public void AddGroup(AchieveGroup group)
    {
        groups.Add(group);
    }

    /// <summary>
    /// 获取栈列表
    /// </summary>
    /// <returns></returns>
    public List<AchieveGroup> GetAchieveGroups()
    {
        return groups;
    }

    /// <summary>
    /// 根据特定的成就Id获取相应的数据，若成就Id无效则返回为空
    /// </summary>
    /// <param name="achieveId"></param>
    /// <returns></returns>
    public AchieveData GetDataByAchieveId(uint achieveId)
    {
        // Returns null for an unknown id.
        if (achieves.ContainsKey(achieveId))
            return achieves[achieveId];
        return null;
    }
}
