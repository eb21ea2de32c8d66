/*
 * Loads the LoadingTIp table as a list of localization keys and returns one localized tip picked
 * at random.
 */
using System;
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class LoadingTipCSV : CSVBase<LoadingTipCSV>
    {
        #region base member

        List<string> mList = new List<string>();

        #endregion
        #region override method

        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("LoadingTIp");

            foreach (var row in csv.Records)
            {
                mList.Add(row["LoadingTip"]);
            }
        }
        #endregion


        /// <summary>
        /// Expects at least one tip to be loaded, since an empty list has no valid index to read.
        /// </summary>
        public string TakeOneTip()
        {
            int index = RandomUtil.RandomIndex(mList.Count);
            return Localization.Get(mList[index]);
        }
    }
}
