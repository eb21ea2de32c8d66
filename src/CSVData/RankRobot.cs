/*
 * Loads the RankRobot table once into a dictionary keyed by each row's Index and looks up a robot
 * by sprite id and Mod. The first read of Instance creates the object and runs Load, so every
 * lookup sees the full table. The three Get methods scan the dictionary values and return the
 * first row whose cid equals the absolute value of the given id and whose Mod equals the given
 * mod.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    /// <summary>
    /// One table row: Score comes from the Grade column, Mod from ScoreHeight and cid from
    /// SpriteId.
    /// </summary>
    public class RankRobotData
    {
        public uint Index;
        public int cid;
        public uint Rank;
        public uint Mod;
        string name;
       
        public uint Score;
        public string IconName;

        /// <summary>
        /// The setter stores the raw table text, and each read passes it through Localization.Get
        /// rather than caching a result.
        /// </summary>
        public string Name { get { return Localization.Get(name); } set { name = value; } }
    }
    public class RankBobotCsv
    {
        const string tableName = "RankRobot";
        static RankBobotCsv mInstance;
        public static RankBobotCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new RankBobotCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }
        Dictionary<uint, RankRobotData> mDic = new Dictionary<uint, RankRobotData>();
        void Load()
        {

            var csv = CSVTableBundle.Load(tableName);

            foreach (var row in csv.Records)
            {
                RankRobotData data = new RankRobotData();

                data.Name = row["RobotName"];
                data.IconName = row["RobotIcon"];
                data.Score = CastUtil.ParseUint(row["Grade"], 0);
                data.Mod = CastUtil.ParseUint(row["ScoreHeight"], 0);
                data.cid = CastUtil.ParseInt(row["SpriteId"], 0);
                data.Index = CastUtil.ParseUint(row["Index"], 0);

                // Dictionary.Add throws on a repeated Index, so each row needs a distinct Index.
                mDic.Add(data.Index,data);
            }
        }

        /// <summary>
        /// Mod is a uint compared with an int, so a negative _mod never matches, and a _cid of -7
        /// matches a row with cid 7. Returns null when nothing matches; when several rows match,
        /// dictionary enumeration order decides which comes first.
        /// </summary>
        public RankRobotData GetEasyRobotByCid(int _cid,int _mod)
        {
            //遍历字典
            foreach (var _value in mDic.Values)
            {
                if (mDic.ContainsKey(_value.Index))
                {
                    if(_value.cid == Mathf.Abs(_cid) && _value.Mod == _mod)
                    {
                        return _value;
                    }
                }
            }
            return null;
        }

        public RankRobotData GetNormalRobotByCid(int _cid,int _mod)
        {
            foreach (var _value in mDic.Values)
            {
                    if (_value.cid == Mathf.Abs(_cid))
                    {
                        if(_value.Mod == _mod)
                        {
                            return _value;
                        }
                    }
            }
            return null;
        }

        public RankRobotData GetHardRobotByCid(int _cid, int _mod)
        {
             foreach (var _value in mDic.Values)
            {
                    if (_value.cid == Mathf.Abs(_cid))
                    {
                        if (_value.Mod == _mod)
                        {
                            return _value;
                        }
                    }
            }
            return null;
        }
    }
}
