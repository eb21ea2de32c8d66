/*
 * Loads the LanguageRes table into a map from language id to a set of language-specific sprite
 * names and one texture name, one column per field. It then serves lookups by language id.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class LangResCSV : CSVBase<LangResCSV>
    {
        #region base member

        Dictionary<int, LangResItem> mDic = new Dictionary<int, LangResItem>();

        #endregion

        #region override method

        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("LanguageRes");

            foreach (var row in csv.Records)
            {
                LangResItem item = new LangResItem();
                item.LanguageId = CastUtil.ParseInt(row["LanguageId"]);
                item.Sprite_RankUp = row["Sprite_RankUp"];
                item.Sprite_QuikAttackFnish = row["Sprite_QuikAttackFnish"];
                item.Sprite_Present = row["Sprite_Present"];
                item.Sprite_PKMode = row["Sprite_PKMode"];
                item.Sprite_MissionMode = row["Sprite_MissionMode"];
                item.Sprite_HuntMode = row["Sprite_HuntMode"];
                item.Sprite_ChallengeMode = row["Sprite_ChallengeMode"];
                item.Sprite_Revenge = row["Sprite_Revenge"];
                item.Sprite_FirstBlood = row["Sprite_FirstBlood"];
                item.Sprite_Victory = row["Sprite_Victory"];
                item.Sprite_Failure = row["Sprite_Failure"];
                item.Sprite_Draw = row["Sprite_Draw"];
                item.Texture_TrainHold = row["Texture_TrainHold"];
                // A repeated LanguageId makes Dictionary.Add throw while loading.
                mDic.Add(item.LanguageId, item);
            }
        }

        #endregion

        /// <summary>
        /// Returns null for a language with no row; unlike the channel lookup, there is no fallback
        /// entry.
        /// </summary>
        public LangResItem GetItem(int languageId)
        {
            if (mDic.ContainsKey(languageId))
                return mDic[languageId];
            return null;
        }

        #region LangResItem

        /// <summary>
        /// Holds the resource names exactly as read from the table; no localization or loading is
        /// applied to them here.
        /// </summary>
        public class LangResItem
        {
            public int LanguageId;
            public string Sprite_RankUp;
            public string Sprite_QuikAttackFnish;
            public string Sprite_Present;
            public string Sprite_PKMode;
            public string Sprite_MissionMode;
            public string Sprite_HuntMode;
            public string Sprite_ChallengeMode;
            public string Sprite_Revenge;
            public string Sprite_FirstBlood;
            public string Sprite_Victory;
            public string Sprite_Failure;
            public string Sprite_Draw;
            public string Texture_TrainHold;
        }

        #endregion
    }
}
