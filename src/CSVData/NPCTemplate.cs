/*
 * Loads the "npctemplate" CSV table into a dictionary keyed by NPC id and answers lookups over it.
 * The data is reached through a lazily created singleton, and the first read of Instance runs
 * load, so every query sees the filled dictionary. mDic is public and shared by all callers.
 * GetScore combines a template's score fields with the current GamePlay round count and the
 * current outland's score rate.
 */
using System;
using System.Collections.Generic;

namespace CSVData {
    /// <summary>
    /// NPC模板表
    /// </summary>
    sealed class NPCTemplate {
        private static NPCTemplate mInstance;

        public Dictionary<int, NPCTemplateData> mDic = new Dictionary<int, NPCTemplateData>();

        public NPCTemplate()
        {
        }

        public static NPCTemplate Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NPCTemplate();
                    // load runs inside the first Instance read, so later reads reuse the same
                    // filled dictionary and never reload the table.
                    mInstance.load();
                }
                return mInstance;
            }
        }

        private void load()
        {
            var table = CSVTableBundle.Load("npctemplate");

            foreach (CSVTable.RowData row in table.Records)
            {
                int id = CastUtil.ParseInt(row["NPCID"], 10101);
                GameAI.AIType aiType = (GameAI.AIType)CastUtil.ParseInt(row["AIType"], 0);
                // IsBuff becomes true only when the column parses to exactly 1, so any other
                // number gives false.
                int isBuff = CastUtil.ParseInt(row["IsBuff"], 0);
                string killedEliteIcon = row["KilledEliteIcon"];
                string eliteIcon = row["EliteIcon"];
                string headIcon = row["HeadIcon"];

                // When ids repeat, the first row wins and later rows are skipped, which keeps the
                // Add below from throwing on a duplicate key.
                if (mDic.ContainsKey(id))
                {
                    continue;
                }
                NPCTemplateData msg = new NPCTemplateData()
                {
                    NpcTypeId = id,
                    AIType = aiType,
                    KilledEliteNpcIcon = killedEliteIcon,
                    npcName = row["Name"],
                    EliteIcon = eliteIcon,
                    IsBuff = isBuff == 1,
                    MaxScore = CastUtil.ParseInt(row["MaxScore"], 0),
                    MinScore = CastUtil.ParseInt(row["MinScore"], 0),
                    BonusScore = CastUtil.ParseInt(row["BonusScore"], 0),
                    ScoreNum = CastUtil.ParseInt(row["ScoreNum"], 0),
                    DelayTime = CastUtil.ParseFloat(row["DelayTime"], 30),
                    DecayPerSec = CastUtil.ParseInt(row["DecayPerSec"], 0),
                    HeadIcon = headIcon,
                };
                mDic.Add(id, msg);
            }
        }

        /// <summary>
        /// 获取所有普通NPC
        /// </summary>
        /// <returns></returns>
        public List<NPCTemplateData> GetNormalNpcList()
        {
            List<NPCTemplateData> normalList = new List<NPCTemplateData>();
            foreach (NPCTemplateData data in mDic.Values)
            {
                // Elite and every other AI type are left out, and the order follows the
                // dictionary's enumeration.
                if (data.AIType == GameAI.AIType.Normal)
                {
                    normalList.Add(data);
                }
            }

            return normalList;
        }

        public List<NPCTemplateData> GetNpcListByIds(int[] ids)
        {
            List<NPCTemplateData> numList = new List<NPCTemplateData>();
            // Ids missing from the table are dropped, so the result can be shorter than ids. A
            // repeated id adds the same template twice.
            foreach (int id in ids)
            {
                if (mDic.ContainsKey(id))
                {
                    numList.Add(mDic[id]);
                }
            }
            return numList;
        }

        /// <summary>
        /// 获取精英NPC
        /// </summary>
        /// <param name="npcId"></param>
        /// <returns></returns>
        public NPCTemplateData GetGetEliteNpcById(int npcId)
        {
            // Returns the template only when the id exists and its AIType is Elite, and returns
            // null otherwise.
            foreach (KeyValuePair<int,NPCTemplateData> aValue in mDic)
            {
                if (aValue.Key == npcId)
                {
                    if (aValue.Value.AIType == GameAI.AIType.Elite)
                    {
                        return aValue.Value;
                    }
                        
                }
            }
            return null;
        }

        /// <summary>
        /// 根据编号获取对应数据
        /// </summary>
        /// <param name="npcId"></param>
        /// <returns></returns>
        public NPCTemplateData GetNpcById(int npcId)
        {
            if (mDic.ContainsKey(npcId))
            {
                return mDic[npcId];
            }
            return null;
        }

        /// <summary>
        /// 得到当前NPC击杀可获得的积分
        /// </summary>
        /// <param name="npcId"></param>
        /// <param name="deltaTime"></param>
        /// <returns></returns>
        public int GetScore(int npcId, int deltaTime)
        {
            // The score stays 0 when the id is unknown or GamePlay.Instance is null.
            int score = 0;
            if (mDic.ContainsKey(npcId))
            {
                GameBase.GamePlay gamePlay = GameBase.GamePlay.Instance;
                if (gamePlay != null)
                {
                    NPCTemplateData templateData = mDic[npcId];

                    //加小怪积分 小怪额外加积分只在第二次和第三次加，第一次不加
                    if (gamePlay.OutlandInfo.CurOutwordId == 10001)
                    {
                        // In outland 10001, a Normal NPC gets the flat AddScorePlus instead of the
                        // decayed score when roundCount modulo IntervalGeneraNumBossHp equals
                        // AddScoreRoundBegin or AddScoreRoundEnd. With an interval of 3, a begin
                        // of 1 and an end of 2, round 4 gives 1 and matches, while round 6 gives 0
                        // and does not.
                        int roundCount = SettingTemplate.Instance.RoundCounter(gamePlay.RoundCounter);
                        if (roundCount % SettingTemplate.Instance.IntervalGeneraNumBossHp == SettingTemplate.Instance.AddScoreRoundBegin
                            || roundCount % SettingTemplate.Instance.IntervalGeneraNumBossHp ==
                            SettingTemplate.Instance.AddScoreRoundEnd)
                        {
                            if (templateData.AIType == GameAI.AIType.Normal)
                            {
                                return SettingTemplate.Instance.AddScorePlus;
                            }
                        }
                    }


                    float rate = 1.0f;
                    int max = 0;
                    int min = 0;
                    // Both bounds are scaled by the outland's ScoreRate and truncated. With a rate
                    // of 1.5, MaxScore 100 gives 150 and MinScore 25 gives 37.
                    rate = Outland.Instance.GetOutlandDataById(gamePlay.OutlandInfo.CurOutwordId).ScoreRate;
                    max = (int) (rate*templateData.MaxScore);
                    // Up to DelayTime the full max is paid. After that, DecayPerSec is subtracted
                    // for each unit beyond DelayTime, with min as the floor. With DelayTime 30,
                    // DecayPerSec 5, max 150 and min 37, a deltaTime of 40 gives 150 − 50 = 100,
                    // while a deltaTime of 60 gives 0, which is raised to 37.
                    min = (int) (rate*templateData.MinScore);

                    //击杀NPC时间超过延迟时间后，继续按照衰减值进行累计扣分，最多减至积分最小值；
                    score = deltaTime > templateData.DelayTime ? Math.Max(max - (int)((deltaTime - templateData.DelayTime)*templateData.DecayPerSec), min) : max;
                }
            }
            return score;
        }
    }
}
