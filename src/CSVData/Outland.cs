/*
 * Loads the level table into a dictionary keyed by OutlandId and answers questions about levels
 * from it. Load copies each row cell by cell, with 0 as the fallback for numbers, and splits the
 * two list cells with ParseList. The list queries scan all levels and build and sort a fresh list
 * on every call, and the per-group, game-log and health-drop queries all go through the
 * per-map-type list. The unlock and smart-AI checks combine a level's row with state held by
 * GameContext and the running GamePlay.
 */
using System.Collections.Generic;
using Gameplay;

namespace CSVData
{
    /// <summary>
    /// The levels: table "outland", one row per level keyed by OutlandId, columns named after the
    /// OutlandData fields. AchieveIds and DropItems are lists separated by ';'.
    /// </summary>
    public class Outland : CSVBase<Outland>
    {
        /// <summary>
        /// Keyed by OutlandId; the only store of levels, so every query below reads from it.
        /// </summary>
        private Dictionary<int, OutlandData> mDic = new Dictionary<int, OutlandData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("outland");
            foreach (CSVTable.RowData row in table.Records)
            {
                OutlandData data = new OutlandData();
                data.OutlandId = CastUtil.ParseInt(row["OutlandId"], 0);
                // A cast to an enum keeps any number, named member or not, so an unknown MapType
                // is stored as is rather than rejected; the same holds for the other enum casts
                // below.
                data.MapType = (EOutlandType)CastUtil.ParseInt(row["MapType"], 0);
                data.Group = CastUtil.ParseInt(row["Group"], 0);
                data.Index = CastUtil.ParseInt(row["Index"], 0);
                data.UnlockByBeforeId = CastUtil.ParseInt(row["UnlockByBeforeId"], 0);
                data.UnlockByLevel = CastUtil.ParseInt(row["UnlockByLevel"], 0);
                data.UnlockByStar = CastUtil.ParseUint(row["UnlockByStar"], 0);
                data.UnlockByMoney = CastUtil.ParseUint(row["UnlockByMoney"], 0);
                data.Power = CastUtil.ParseInt(row["Power"], 0);
                data.Defense = CastUtil.ParseInt(row["Defense"], 0);
                data.CostEnergy = CastUtil.ParseInt(row["CostEnergy"], 0);
                data.SweepTicketCount = CastUtil.ParseInt(row["SweepTicketCount"], 0);
                data.EnterLimit = CastUtil.ParseInt(row["EnterLimit"], 0);
                data.GetExp = CastUtil.ParseInt(row["GetExp"], 0);
                data.GetCoin = CastUtil.ParseInt(row["GetCoin"], 0);
                // AchieveIds is a fixed array from OutlandData. Only as many ids as both it and
                // the cell hold are copied, so extra ids in the cell are dropped and unfilled
                // slots keep what OutlandData gave them: a three-slot array and the cell
                // "11;12;13;14" keep 11, 12 and 13.
                int[] achieveIds = ParseList(row["AchieveIds"]);
                for (int i = 0; i < data.AchieveIds.Length && i < achieveIds.Length; i++)
                {
                    data.AchieveIds[i] = achieveIds[i];
                }
                data.DifficultParam = (EMainMapDifficultType)CastUtil.ParseInt(row["DifficultParam"], 0);
                data.NoEndDiff = (ENoEndType)CastUtil.ParseInt(row["NoEndDiff"], 0);
                data.Diff = CastUtil.ParseInt(row["Diff"], 0);
                data.WeaponLimit = (EEquipOrder)CastUtil.ParseInt(row["WeaponLimit"], 0);
                data.OutlandName = row["OutlandName"];
                data.Instruction = row["Instruction"];
                data.HideMoney = CastUtil.ParseInt(row["HideMoney"], 0);
                data.InteractMoney = CastUtil.ParseInt(row["InteractMoney"], 0);
                data.DropMoney = CastUtil.ParseInt(row["DropMoney"], 0);
                data.SceneHPParam = CastUtil.ParseFloat(row["SceneHPParam"], 0);
                data.SceneDamageParam = CastUtil.ParseFloat(row["SceneDamageParam"], 0);
                data.MosterHP = CastUtil.ParseFloat(row["MosterHP"], 0);
                data.MonsterDamage = CastUtil.ParseFloat(row["MonsterDamage"], 0);
                data.DamageGrenade2Monster = CastUtil.ParseFloat(row["DamageGrenade2Monster"], 0);
                data.DamageGrenade2Boss = CastUtil.ParseFloat(row["DamageGrenade2Boss"], 0);
                data.DamageMine2Monster = CastUtil.ParseFloat(row["DamageMine2Monster"], 0);
                data.DamageMine2Boss = CastUtil.ParseFloat(row["DamageMine2Boss"], 0);
                data.DamageTurret2Monster = CastUtil.ParseFloat(row["DamageTurret2Monster"], 0);
                data.DamageTurret2Boss = CastUtil.ParseFloat(row["DamageTurret2Boss"], 0);
                data.OutlandLevelId = CastUtil.ParseUint(row["OutlandLevelId"], 0);
                data.AttackPlayer = CastUtil.ParseInt(row["AttackPlayer"], 0);
                data.MapIcon = row["MapIcon"];
                data.InFBStoryText = row["InFBStoryText"];
                data.InFBStoryIcon = row["InFBStoryIcon"];
                data.InHallStoryText = row["InHallStoryText"];
                data.InHallStoryIcon = row["InHallStoryIcon"];
                data.StoryGroup = CastUtil.ParseInt(row["StoryGroup"], 0);
                data.BossId = CastUtil.ParseInt(row["BossId"], 0);
                data.ScoreRate = CastUtil.ParseFloat(row["ScoreRate"], 0);
                // HpRate is the value H05OutlandLevel.CanDropHp tests against 0.
                data.HpRate = CastUtil.ParseInt(row["HpRate"], 0);
                data.NodePosX = CastUtil.ParseFloat(row["NodePosX"], 0);
                data.NodePosY = CastUtil.ParseFloat(row["NodePosY"], 0);
                data.NodePosZ = CastUtil.ParseFloat(row["NodePosZ"], 0);
                data.LinePosX = CastUtil.ParseFloat(row["LinePosX"], 0);
                data.LinePosY = CastUtil.ParseFloat(row["LinePosY"], 0);
                data.LinePosZ = CastUtil.ParseFloat(row["LinePosZ"], 0);
                data.LineRPosX = CastUtil.ParseFloat(row["LineRPosX"], 0);
                data.LineRPosY = CastUtil.ParseFloat(row["LineRPosY"], 0);
                data.LineRPosZ = CastUtil.ParseFloat(row["LineRPosZ"], 0);
                data.LineSPosX = CastUtil.ParseFloat(row["LineSPosX"], 0);
                data.LineSPosY = CastUtil.ParseFloat(row["LineSPosY"], 0);
                data.LineSPosZ = CastUtil.ParseFloat(row["LineSPosZ"], 0);
                // Only exactly 1 counts as true; 0, 2 or an empty cell give false. SmartAi and
                // SendGLog below follow the same rule.
                data.IsSpawnNearPlayer = CastUtil.ParseInt(row["IsSpawnNearPlayer"], 0) == 1;
                data.BattleValue = CastUtil.ParseInt(row["BattleValue"], 0);
                data.OutlandGroup = CastUtil.ParseInt(row["OutlandGroup"], 0);
                data.AirShipType = CastUtil.ParseInt(row["AirShipType"], 0);
                // Unlike AchieveIds, the whole parsed list is kept, whatever its length.
                data.DropItems = ParseList(row["DropItems"]);
                data.BeginNum = CastUtil.ParseInt(row["BeginNum"], 0);
                data.SmartAi = CastUtil.ParseInt(row["SmartAi"], 0) == 1;
                data.SendGLog = CastUtil.ParseInt(row["SendGLog"], 0) == 1;
                // A repeated OutlandId makes Add throw.
                mDic.Add(data.OutlandId, data);
            }
        }

        /// <summary>
        /// Splits an id list cell on ';'. An empty or missing cell gives an empty array. Trailing
        /// separators are trimmed first, so "5;7;" gives [5, 7], while an empty part in the middle,
        /// as in "5;;7", still takes a slot and is parsed with 0 as its fallback.
        /// </summary>
        private static int[] ParseList(string cell)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return new int[0];
            }
            string[] parts = cell.TrimEnd(';').Split(';');
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                values[i] = CastUtil.ParseInt(parts[i], 0);
            }
            return values;
        }

        public OutlandData GetOutlandDataById(int outlandId)
        {
            OutlandData data;
            return mDic.TryGetValue(outlandId, out data) ? data : null;
        }

        /// <summary>
        /// The levels of one map type, sorted by id.
        /// </summary>
        public List<OutlandData> GetOutlandDataList(EOutlandType type)
        {
            List<OutlandData> list = new List<OutlandData>();
            foreach (OutlandData data in mDic.Values)
            {
                if (data.MapType == type)
                {
                    list.Add(data);
                }
            }
            // Sort with no comparer uses OutlandData's own default comparison, which is what puts
            // the list in order.
            list.Sort();
            return list;
        }

        /// <summary>
        /// The levels of one group (chapter) of a map type, sorted by id.
        /// </summary>
        public List<OutlandData> GetOutlandDataList(EOutlandType type, int group)
        {
            // The list is built fresh by each call, so removing from it here leaves the dictionary
            // and other callers untouched.
            List<OutlandData> list = GetOutlandDataList(type);
            list.RemoveAll(data => data.Group != group);
            return list;
        }

        /// <summary>
        /// A level is unlocked when its id does not pass the highest unlocked id of its map type.
        /// </summary>
        public bool IsMainMapOutlandUnlocked(int outlandId)
        {
            OutlandData data = GetOutlandDataById(outlandId);
            // Unlocking is a plain id comparison: with 1005 as the highest unlocked id of the
            // level's map type, level 1003 counts as unlocked and 1006 does not. An id missing
            // from the table gives false.
            return data != null && outlandId <= GameContext.GetInstance().GetUnlockOutlandIdByMapType(data.MapType);
        }

        /// <summary>
        /// Whether the level being played has the smart AI (column SmartAi = 1).
        /// </summary>
        public bool IsSmartAi()
        {
            // The level comes from the running GamePlay's OutlandInfo; a level absent from the
            // table gives false.
            OutlandData data = GetOutlandDataById(GameBase.GamePlay.Instance.OutlandInfo.OutlandID);
            return data != null && data.SmartAi;
        }

        /// <summary>
        /// Whether the game log is sent after a level of this map type: some level of the type has
        /// SendGLog = 1.
        /// </summary>
        public bool CanSendGLog(EOutlandType type)
        {
            // Each call rebuilds and sorts the map type's list, then stops at the first level with
            // SendGLog set.
            foreach (OutlandData data in GetOutlandDataList(type))
            {
                if (data.SendGLog)
                {
                    return true;
                }
            }
            return false;
        }

        public H05OutlandLevel GetH05OutlandLevel(EOutlandType type)
        {
            // A new wrapper is made on each call. It holds only the map type and reads
            // Outland.Instance whenever it is asked, so it sees the table as it is at that time.
            return new H05OutlandLevel(type);
        }
    }
}
