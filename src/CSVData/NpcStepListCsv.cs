/*
 * Loads two NPC spawn tables from CSV into singletons that are built on first access, and answers
 * lookups on them. NpcStepList turns each row into an NpcStepListData keyed by Id, parsing the
 * normal and elite group cells through getNpcListFromString and getGenNpcDataFromString, and finds
 * rows by level and step with linear scans. NpcStepUnlimitedModeCsv reads its rows into
 * NpcStepUnlimitedModeData and records the highest step while loading. RandomBossByRound then maps
 * a round counter onto a step and draws an NPC id for it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CSVData;
using CSVDefine;

namespace CSVData
{
    /// <summary>
    /// One spawn candidate; NpcId and NpcProb come from one cell segment of the form [id:prob].
    /// </summary>
    public class GenNpcData
        {
            public uint NpcId;
            public uint NpcProb;
        }


        public class NpcStepListData
        {
            public uint Id;
            public uint OutlandLevelId;
            public uint Step; // 波次
            public List<GenNpcData> NormalNpcList;
            public List<GenNpcData> EliteNpcList;
            public uint MaxNormalNpcCnt;
            public uint MaxEliteNpcCnt;
            public uint MaxLiveCnt;
        }

        public class NpcStepList
        {
            static NpcStepList mInstance;
            private NpcStepList()
            {

            }
            /// <summary>
            /// Static, so it belongs to the type; only load writes to it, and the Add there throws
            /// on a repeated Id.
            /// </summary>
            private static Dictionary<uint, NpcStepListData> mDic = new Dictionary<uint, NpcStepListData>();


            string tableName = "NpcStepList";

            /// <summary>
            /// Created and loaded on first access; later calls return the same object, so load
            /// fills mDic once.
            /// </summary>
            public static NpcStepList Instance
            {
                get
                {
                    if (mInstance == null)
                    {
                        mInstance = new NpcStepList();
                        mInstance.load();

                    }
                    return mInstance;
                }
            }

            private void load()
            {
                CSVTable table = CSVTableBundle.Load(tableName);

                foreach (var record in table.Records)
                {
                    NpcStepListData d = new NpcStepListData() { Id = CastUtil.ParseUint(record[CSVHead.ID], 0), OutlandLevelId = CastUtil.ParseUint(record[CSVHead.OutlandLevelID], 0), Step = CastUtil.ParseUint(record[CSVHead.Step], 0), NormalNpcList = getNpcListFromString(record[CSVHead.NormalNpcGroup]), MaxNormalNpcCnt = CastUtil.ParseUint(record[CSVHead.MaxNormalNpcCnt], 0), EliteNpcList = getNpcListFromString(record[CSVHead.EliteNpcGroup]), MaxEliteNpcCnt = CastUtil.ParseUint(record[CSVHead.MaxEliteNpcCnt], 0), MaxLiveCnt = CastUtil.ParseUint(record[CSVHead.MaxLiveCnt], 0) };

                    mDic.Add(d.Id, d);
                }


            }
            /// <summary>
            /// Scans every value and returns the first row whose OutlandLevelId and Step both equal
            /// the arguments, or null. The uint fields are widened for comparison with the int
            /// arguments, so a negative argument never matches. If several rows share the pair, the
            /// one returned depends on the dictionary's enumeration order.
            /// </summary>
            public NpcStepListData GetNpcStepListDataByStep(int outlandLevelId, int step)
            {

                NpcStepListData retVal = null;
                foreach (var d in mDic.Values)
                {
                    if (d.OutlandLevelId == outlandLevelId)
                    {
                        if (d.Step == step)
                        {
                            retVal = d;
                            break;
                        }
                    }
                }

                return retVal;
            }
            /// <summary>
            /// Like GetNpcStepListDataByStep but ignores Step, returning whichever row of the level
            /// is met first during enumeration, or null.
            /// </summary>
            public NpcStepListData GetNpcStepListDataByOutlandLevelId(int outlandLevelId)
            {

                NpcStepListData retVal = null;
                foreach (var d in mDic.Values)
                {
                    if (d.OutlandLevelId == outlandLevelId)
                    {

                        retVal = d;
                        break;
                    }
                }

                return retVal;
            }

            /// <summary>
            /// For "[1001:30]", midIndex is 5 and endIndex is 8, so Substring(1, 4) gives "1001"
            /// and Substring(6, 2) gives "30". The first character is skipped whatever it is. A
            /// segment without ':' or ']' gives a negative length, and Substring throws.
            /// </summary>
            private GenNpcData getGenNpcDataFromString(string param)
            {
                if (string.IsNullOrEmpty(param))
                {
                    return null;
                }
                int midIndex = param.IndexOf(':');
                int endIndex = param.IndexOf(']');

                string npcId = param.Substring(1, midIndex - 1);
                string prob = param.Substring(midIndex + 1, endIndex - midIndex - 1);

                GenNpcData d = new GenNpcData() { NpcId = CastUtil.ParseUint(npcId, 0), NpcProb = CastUtil.ParseUint(prob, 0) };

                return d;
            }
            /// <summary>
            /// Splits on ';' and parses each non-empty part, so "[1001:30];[1002:70];" yields two
            /// entries and the empty part after the trailing ';' is skipped. Because of that skip,
            /// the null that getGenNpcDataFromString returns for empty input never reaches the
            /// list.
            /// </summary>
            private List<GenNpcData> getNpcListFromString(string param)
            {
                List<GenNpcData> retVal = new List<GenNpcData>();
                string[] list = (param.Split(';'));
                foreach (var l in list)
                {
                    if (string.IsNullOrEmpty(l))
                    {
                        continue;
                    }
                    else
                    {
                        retVal.Add(getGenNpcDataFromString(l));
                    }
                }
                return retVal;
            }

        }

        public class NpcStepUnlimitedModeData : DataNode
        {
            public int PoolId;
            public int GroupId;
            public int[] NpcIds;
            public int[] NpcCnts;
            public int Step;
            public int[] SpawnGroupIds;
        }
}

namespace Gameplay
{

    

    public sealed class NpcStepUnlimitedModeCsv : CsvTableBase
    {
        private System.Collections.Generic.Dictionary<int, CSVData.NpcStepUnlimitedModeData> mDataDic;
        private static NpcStepUnlimitedModeCsv mInstance;
        private static NpcStepUnlimitedModeCsv mSecondInstance;
        private static NpcStepUnlimitedModeCsv mThirdInstance;
        private int mPoolCount;
        private int mGroupCount;
        private int mStepCount;
        private NpcStepUnlimitedModeCsv()
        {
            base.mTableName = StringTable.ays(13206);
            mCsvType = CSVData.ECSVType.NpcStepUnlimitedMode;
        }

        public static NpcStepUnlimitedModeCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NpcStepUnlimitedModeCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Reads the rows keyed by column "Id"; NpcIds, NpcCnts and SpawnGroupIds are lists
        /// separated by ';'. mStepCount is the highest step.
        /// </summary>
        private void Load()
        {
            mDataDic = new System.Collections.Generic.Dictionary<int, CSVData.NpcStepUnlimitedModeData>();
            CSVTable table = CSVTableBundle.Load(mTableName);
            foreach (CSVTable.RowData row in table.Records)
            {
                CSVData.NpcStepUnlimitedModeData data = new CSVData.NpcStepUnlimitedModeData();
                data.PoolId = CastUtil.ParseInt(row["PoolId"], 0);
                data.GroupId = CastUtil.ParseInt(row["GroupId"], 0);
                data.NpcIds = ParseList(row["NpcIds"]);
                data.NpcCnts = ParseList(row["NpcCnts"]);
                data.Step = CastUtil.ParseInt(row["Step"], 0);
                data.SpawnGroupIds = ParseList(row["SpawnGroupIds"]);
                // mStepCount starts at 0, so if no row has a positive Step it stays 0 and
                // RandomBossByRound returns 0 for every round.
                mStepCount = System.Math.Max(mStepCount, data.Step);
                // A repeated Id makes Add throw.
                mDataDic.Add(CastUtil.ParseInt(row["Id"], 0), data);
            }
        }

        /// <summary>
        /// A null or empty cell gives an empty array. Trailing ';' are trimmed first, so "3;5;"
        /// yields {3, 5} with no extra element.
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

        /// <summary>
        /// A random NPC of a random pool among the rows of this spawn group for the round; the
        /// rounds (from 0) run through steps 1 to the last step and then start over. 0 when no row
        /// matches.
        /// </summary>
        public int RandomBossByRound(SecureInt roundCounter, int groupId)
        {
            if (mStepCount <= 0)
            {
                return 0;
            }
            // With mStepCount 5, round 0 gives step 1, round 4 gives step 5, and round 7 gives 7 %
            // 5 + 1 = 3.
            int step = SecureInt.GetValue(roundCounter) % mStepCount + 1;
            System.Collections.Generic.List<CSVData.NpcStepUnlimitedModeData> rows = new System.Collections.Generic.List<CSVData.NpcStepUnlimitedModeData>();
            foreach (CSVData.NpcStepUnlimitedModeData data in mDataDic.Values)
            {
                // Rows with no NpcIds are left out, so the NPC draw below always has an id to
                // pick. A step within range that has no row for the group still ends in 0.
                if (data.GroupId == groupId && data.Step == step && data.NpcIds.Length > 0)
                {
                    rows.Add(data);
                }
            }
            if (rows.Count == 0)
            {
                return 0;
            }
            // A row is drawn first, then one of its NpcIds; PoolId plays no part in the choice.
            CSVData.NpcStepUnlimitedModeData chosen = rows[RandomUtil.RandomIndex(rows.Count)];
            return chosen.NpcIds[RandomUtil.RandomIndex(chosen.NpcIds.Length)];
        }
    }
}
