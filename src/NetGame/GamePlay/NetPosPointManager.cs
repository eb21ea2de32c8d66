/*
 * Collects spawn point transforms from the scene and looks them up by id. Load finds every
 * NetPosPoint, filters each through IsMatch, and splits them into camp A and all others. It sorts
 * each group by Id and stores the transforms under keys made from the list index plus a per-camp
 * offset from the constant table. Init records mode, logic id, map id and resource name, while
 * Reset restores table defaults and clears the points. ParsePosPoint passes an id through
 * TranslateByMode and returns that transform's pose, or a zero position and identity rotation when
 * the id is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;
using CSVData;
using ShareCode.AC;

namespace NetGame.GamePlay
{
    /// <summary>
    /// 出生点管理器
    /// </summary>
    public class NetPosPointManager
    {
        private byte mMode;
        private int mGameLogicId;
        private int mMapId;
        private string mGamePlayRes = string.Empty;
        /// <summary>
        /// Both camps share this map, so the two key offsets must keep their ranges apart.
        /// Otherwise Dictionary.Add throws on a duplicate key, as it also does when Load runs twice
        /// without a Reset between.
        /// </summary>
        private Dictionary<int, Transform> mPosPoints = new Dictionary<int, Transform>();

        public NetPosPointManager()
        {
        }

        public byte Mode
        {
            get
            {
                return mMode;
            }
        }

        public int GameLogicId
        {
            get
            {
                return mGameLogicId;
            }
        }

        public int MapId
        {
            get
            {
                return mMapId;
            }
        }

        public string GamePlayRes
        {
            get
            {
                return mGamePlayRes;
            }
        }


        /// <summary>
        /// 加载本地出生点数据
        /// </summary>
        public void Load()
        {
            // 拆分出A、B队
            List<NetPosPoint> posPointsA = new List<NetPosPoint>();
            List<NetPosPoint> posPointsB = new List<NetPosPoint>();
            // Unity's FindObjectsOfType returns only active objects, so inactive spawn points are
            // not collected.
            NetPosPoint[] posPoints = Object.FindObjectsOfType<NetPosPoint>();
            for (int index = ConstantTable.GetInt(92344); index < posPoints.Length; index += ConstantTable.GetInt(92348))
            {
                NetPosPoint pos = posPoints[index];
                if (IsMatch(pos) == false) // 筛选
                    continue;

                // Every camp other than CAMP_A goes into the second list.
                if ((Camp)pos.Camp == Camp.CAMP_A)
                {
                    posPointsA.Add(pos);
                }
                else
                {
                    posPointsB.Add(pos);
                }
            }

            // 排序
            posPointsA.Sort((a, b) => { return a.Id - b.Id; });
            // The subtraction comparator orders by ascending Id. For example, ids 7, 3, 5 become
            // 3, 5, 7, and the first key goes to id 3.
            posPointsB.Sort((a, b) => { return a.Id - b.Id; });

            // 装配
            for (int i = ConstantTable.GetInt(92352); i < posPointsA.Count; i += ConstantTable.GetInt(92360))
            {
                // The key is the position in the sorted list plus a table offset, not the point's
                // own Id.
                mPosPoints.Add(i + ConstantTable.GetInt(92356), posPointsA[i].transform);
            }

            for (int i = ConstantTable.GetInt(92364); i < posPointsB.Count; i += ConstantTable.GetInt(92372))
            {
                mPosPoints.Add(i + ConstantTable.GetInt(92368), posPointsB[i].transform);
            }
        }

        /// <summary>
        /// Clears the points too, so Load can be called again afterwards without duplicate keys.
        /// </summary>
        public void Reset()
        {
            mMode = (byte)ConstantTable.GetInt(92376);
            mGameLogicId = ConstantTable.GetInt(92380);
            mMapId = ConstantTable.GetInt(92384);
            mGamePlayRes = string.Empty;
            mPosPoints.Clear();
        }

        public bool IsValid()
        {
            // Whether mMapId equals one table value gives 1 or 0, and that result is compared with
            // a second table value.
            return (mMapId == ConstantTable.GetInt(92388) ? 1 : 0) == ConstantTable.GetInt(92392);
        }

        public void Init(byte mode, int gameLogicId, int mapId, string gamePlayRes)
        {
            mMode = mode;
            mGameLogicId = gameLogicId;
            mMapId = mapId;
            mGamePlayRes = gamePlayRes;
        }

        /// <summary>
        /// 解析出生点
        /// </summary>
        public bool ParsePosPoint(int posPointId, out Vector3 pos, out Quaternion rot)
        {
            // A missing id yields a zero position, an identity rotation and a table-derived return
            // value, and no exception is thrown.
            int outputPosPointId = TranslateByMode(posPointId);
            if (mPosPoints.ContainsKey(outputPosPointId))
            {
                Transform t = mPosPoints[outputPosPointId];
                pos = t.position;
                rot = t.rotation;
                return ConstantTable.GetInt(92396) != 0;
            }
            else
            {
                pos = Vector3.zero;
                rot = Quaternion.identity;
                return ConstantTable.GetInt(92400) != 0;
            }
        }

        /// <summary>
        /// 解析出生点ID到实际ID
        /// </summary>
        private int TranslateByMode(int posPointId)
        {
            // Returns the id unchanged whatever the mode.
            return posPointId;
        }

        #region 解析部分

        private bool IsMatch(NetPosPoint point)
        {
            // Ignores the point and gives every point the same table-derived answer.
            return ConstantTable.GetInt(92404) != 0;
        }

        #endregion
    }
}
