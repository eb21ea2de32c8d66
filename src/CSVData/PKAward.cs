/*
 * Loads the "PKAward" table once, when Instance is first read, into a dictionary keyed by id. Each
 * row holds a start and end position plus four parallel award and award-count slots.
 */
using System.Collections.Generic;
using UnityEngine;


namespace CSVData
{
    public class PKAwardData
    {
        public uint id;
        public uint name;
        public uint startPos;
        public uint endPos;
        /// <summary>
        /// Both arrays are created with length 4, and load fills every slot, so their indexes match
        /// the loop in load.
        /// </summary>
        public uint[] aWard = new uint[4];
        public uint[] aWardCount = new uint[4];
    }

    public class PKAwardCsv
    {
        private static PKAwardCsv mInstance = null;

        public static PKAwardCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PKAwardCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        public Dictionary<uint, PKAwardData> MDic
        {
            get { return mDic; }
        }


        Dictionary<uint, PKAwardData> mDic = new Dictionary<uint, PKAwardData>();

        void load()
        {
            var csv = CSVTableBundle.Load("PKAward");
            foreach (var record in csv.Records)
            {
                var data = new PKAwardData();

                data.id = CastUtil.ParseUint(record["id"]);
                data.name = CastUtil.ParseUint(record["Name"]);
                data.startPos = CastUtil.ParseUint(record["StartPos"]);
                data.endPos = CastUtil.ParseUint(record["EndPos"]);

                for (uint i = 0; i < 4; i += 1)
                {
                    // Column names use i + 1, so i = 0 reads "Award1" and "AwardCount1", and i = 3
                    // reads "Award4" and "AwardCount4".
                    data.aWard[i] = CastUtil.ParseUint(record["Award" + (int)(i + 1)]);
                    data.aWardCount[i] = CastUtil.ParseUint(record["AwardCount" + (int)(i + 1)]);
                }

                // A repeated id makes Dictionary.Add throw and stops the load.
                mDic.Add(data.id, data);
            }
        }
    }
}
