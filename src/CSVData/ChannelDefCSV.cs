/*
 * Loads the ChannelDef table into a map from channel id to its game name key, and serves lookups
 * that fall back to channel 0.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class ChannelDefCSV : CSVBase<ChannelDefCSV>
    {
        #region base member

        Dictionary<int, ChannelDefItem> mDic = new Dictionary<int, ChannelDefItem>();

        #endregion

        #region override method
        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("ChannelDef");

            foreach (var row in csv.Records)
            {
                ChannelDefItem item = new ChannelDefItem();
                item.ChannelId = CastUtil.ParseInt(row["ChannelId"]);
                item.GameNameKey = row["GameNameKey"];
                // Dictionary.Add throws on a repeated ChannelId, so each channel id must appear
                // only once in the table.
                mDic.Add(item.ChannelId, item);
            }
        }
        #endregion

        /// <summary>
        /// Returns the entry for channelId if present, otherwise the channel 0 entry as a default,
        /// and null only when neither exists.
        /// </summary>
        public ChannelDefItem GetChangeDefItem(int channelId)
        {
            if (mDic.ContainsKey(channelId))
                return mDic[channelId];
            else if (mDic.ContainsKey(0))
                return mDic[0];

            return null;
        }

        #region ChannelDefItem

        public class ChannelDefItem
        {
            public int ChannelId;
            public string GameNameKey;
        }

        #endregion
    }
}
