/*
 * Builds a map of timed system messages from the systemmessageCSV table, keyed by type id. Each
 * row carries a repeat count, a weight, and a begin and end time of day split into hour and
 * minute. Instance creates and loads the single instance on first access, and GetInfoById looks
 * entries up by a SystemMessageTextType value. Text stores the raw key and localizes it when read.
 */
using System.Windows;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CSVData
{
    public class SystemMessageInfo
    {
        public int TypeId;              

        public string Text
        {
            get { return Localization.Get(mText); }
            set{mText = value;}
        }

        /// <summary>
        /// Raw localization key, reachable only through Text.
        /// </summary>
        private string mText;                   

        public int Times;            

        public int Weights;            

        public int BeginHour;

        public int EndHour;

        public int BeginMin;

        public int EndMin;
    }

    public class SystemMessageCvs
    {

        #region define

        private static SystemMessageCvs mInstance;
        private Dictionary<int, SystemMessageInfo> mDic = new Dictionary<int, SystemMessageInfo>();

        #endregion

        #region public function

        public static SystemMessageCvs Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SystemMessageCvs();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private void Load()
        {
            CSVTable excel = CSVTableBundle.Load("systemmessageCSV");
            foreach (CSVTable.RowData rr in excel.Records)
            {
                SystemMessageInfo _info = new SystemMessageInfo();
                _info.TypeId = CastUtil.ParseInt(rr["Id"], 0);
                _info.Times = CastUtil.ParseInt(rr["times"],0);
                _info.Weights = CastUtil.ParseInt(rr["weight"], 0);

                // The hour and minute digits are first parsed together as a positivity check; anything
                // not parsing to a positive number, such as empty, leaves the time at 00:00.
                string begin = rr["timesrange"];
                // Example: "09:30" is five characters, so the minute starts at offset 3; the check
                // parses "0930" to 930, which is positive, giving hour 9 and minute 30. "0930"
                // reaches the same result with the minute at offset 2.
                int beginMinAt = begin != null && begin.Length >= 5 ? 3 : 2;
                if (begin != null && begin.Length >= 4 && CastUtil.ParseInt(begin.Substring(0, 2) + begin.Substring(beginMinAt, 2), 0) > 0)
                {
                    // Accepts "HHMM" (minute at offset 2) or "HH?MM" (minute at offset 3).
                    _info.BeginHour = CastUtil.ParseInt(begin.Substring(0, 2), 0);
                    _info.BeginMin = CastUtil.ParseInt(begin.Substring(beginMinAt, 2), 0);
                }else{
                 _info.BeginHour = 0;
                    _info.BeginMin = 0;   
                }

                // The end time follows the same parsing rules as the begin time.
                string end = rr["timesrangeend"];
                int endMinAt = end != null && end.Length >= 5 ? 3 : 2;
                if (end != null && end.Length >= 4 && CastUtil.ParseInt(end.Substring(0, 2) + end.Substring(endMinAt, 2), 0) > 0)
                {
                    _info.EndHour = CastUtil.ParseInt(end.Substring(0, 2), 0);
                    _info.EndMin = CastUtil.ParseInt(end.Substring(endMinAt, 2), 0);
                }else{
                    _info.EndHour = 0;
                    _info.EndMin = 0; 
                }

                
                _info.Text = rr["text"];
                // A repeated type id is skipped without any log, so the first row is kept.
                if (!mDic.ContainsKey(_info.TypeId))
                {
                    mDic.Add(_info.TypeId, _info);
                }
            }
        }


        public SystemMessageInfo GetInfoById(SystemMessageTextType id)
        {
            // The enum value is cast to int to match the table's Id column; a missing id gives
            // null.
            if (mDic.ContainsKey((int)id))
            {
                return mDic[(int)id];
            }
            return null;
        }

        #endregion
    }
}
