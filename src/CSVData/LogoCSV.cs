/*
 * Loads the Logo table keyed by its id column and finds a logo by channel and language.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class LogoCSV : CSVBase<LogoCSV>
    {
        #region base member

        Dictionary<int, LogoItem> mDic = new Dictionary<int, LogoItem>();

        #endregion

        #region override method

        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("Logo");

            foreach (var row in csv.Records)
            {
                LogoItem item = new LogoItem();
                item.Id = CastUtil.ParseInt(row["id"]);
                item.ChannelId = CastUtil.ParseInt(row["ChannelId"]);
                item.LanguageId = CastUtil.ParseInt(row["LanguageId"]);
                item.Logo = row["Logo"];
                mDic.Add(item.Id, item);
            }
        }

        #endregion

        /// <summary>
        /// The stored ChannelId and LanguageId columns are not used for lookup; the id column must
        /// follow the combined scheme instead.
        /// </summary>
        public LogoItem GetItem(int channelId, int languageId)
        {
            // For example, channel 3 with language 2 looks up id 302. Language ids of 100 or more
            // would fall into the next channel's range.
            int searchId = channelId * 100 + languageId;

            if (mDic.ContainsKey(searchId))
                return mDic[searchId];
            return null;
        }

        #region LogoItem

        public class LogoItem
        {
            public int Id;
            public int ChannelId;
            public int LanguageId;
            public string Logo;
        }

        #endregion

    }
}
