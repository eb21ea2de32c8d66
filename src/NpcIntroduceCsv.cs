/*
 * Loads NPC introduction rows into a dictionary keyed by id on first access to Instance, then
 * serves them by id, returning null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

 

    public class NpcIntroduceCsv
    {
        static NpcIntroduceCsv mInstance;
        string tableName = "NpcIntroduce";
        Dictionary<int, NpcIntroduceData> mDic = new Dictionary<int, NpcIntroduceData>();

        /// <summary>
        /// Title, Specialty and Defect store localization keys, and each getter passes its stored
        /// key to Localization.Get on every read.
        /// </summary>
        public class NpcIntroduceData
        {

            public int id;
            private string mTitle;
            private string specialty;
            private string defect;

            public string Title
            {
                get
                {
                    return Localization.Get(mTitle);
                }

                set
                {
                    mTitle = value;
                }
            }
            public string Specialty
            {
                get
                {
                    return Localization.Get(specialty);
                }

                set
                {
                    specialty = value;
                }
            }
            public string Defect
            {
                get
                {
                    return Localization.Get(defect);
                }

                set
                {
                    defect = value;
                }
            }
        }

        public static NpcIntroduceCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NpcIntroduceCsv();
                    mInstance.Init();

                }
                return mInstance;
            }
        }




        /// <summary>
        /// Instance runs this once. Calling it again on the loaded instance re-adds ids already in
        /// mDic, and Dictionary.Add throws on them; a repeated id within the table throws the same
        /// way.
        /// </summary>
        public void Init()
        {
            var table = CSVTableBundle.Load(tableName);


            foreach (var record in table.Records)
            {
                NpcIntroduceData d = new NpcIntroduceData();
                d.id = CastUtil.ParseInt(record[CSVDefine.CSVHead.ID], 0);

                d.Title = (record[CSVDefine.CSVHead.Title]);

                d.Specialty = (record[CSVDefine.CSVHead.Specialty]);


                d.Defect = (record[CSVDefine.CSVHead.Defect]);


                mDic.Add(d.id, d);
            }
        }

        /// <summary>
        /// ContainsKey is checked before indexing, so a missing id returns null instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        public NpcIntroduceData GetDataById(int id)
        {

            if (mDic.ContainsKey(id))
            {
                return mDic[id];
            }
            return null;
        }

    }
