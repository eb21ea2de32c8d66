/*
 * Loads the GameData/PKRule table into PKRuleData rows keyed by Index, creating and loading the
 * object on first access to Instance, and looks rules up by index. Each row keeps its raw
 * instruction key, and the Instruction property turns that key into localized text when it is
 * read.
 */
namespace CSVData {
    using System;
    using System.Collections.Generic;

    public class PKRuleData {
        public uint Index;
        public string instruction;

        /// <summary>
        /// Each read passes the stored key through Localization.Get, and each write stores the raw
        /// key unchanged.
        /// </summary>
        public string Instruction {
            get {
                return Localization.Get(instruction);
            }
            set {
                instruction = value;
            }
        }
    }

    public class PKRuleCsv {
        private const string tableName = "PKRule";
        private static PKRuleCsv mInstance;
        private Dictionary<uint, PKRuleData> mDic = new Dictionary<uint, PKRuleData>();

        public Dictionary<uint, PKRuleData> Dic {
            get {
                return mDic;
            }
        }

        public static PKRuleCsv Instance {
            get {
                if (mInstance == null) {
                    mInstance = new PKRuleCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private void Load() {
            CSVTable table = CSVTableBundle.Load("GameData/PKRule");
            foreach (CSVTable.RowData rowData in table.Records) {
                PKRuleData item = new PKRuleData {
                    Index = CastUtil.ParseUint(rowData["Index"], 0),
                    instruction = rowData["instruction"]
                };
                this.mDic.Add(item.Index, item);
            }
        }

        /// <summary>
        /// Returns the row whose Index equals param when that key exists, and null when the key is
        /// absent or the table is empty.
        /// </summary>
        public PKRuleData GetInfoByIndex(uint param) {
            foreach (PKRuleData data in this.mDic.Values) {
                if (this.mDic.ContainsKey(param) && (param == data.Index)) {
                    return data;
                }
            }
            return null;
        }
    }
}
