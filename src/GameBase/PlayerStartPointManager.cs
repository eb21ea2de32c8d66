using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// The level's player start points by camp, read from the scene's StartPoint objects when the
    /// map has loaded.
    /// </summary>
    public class PlayerStartPointManager
    {
        private Dictionary<int, List<StartPointData>> mPoints = new Dictionary<int, List<StartPointData>>();
        private int mCurMainlandId;

        /// <summary>
        /// The mainland (area of the map) the first start point is in.
        /// </summary>
        public int CurMainlandId
        {
            get { return mCurMainlandId; }
        }

        public void Load()
        {
            mPoints.Clear();
            mCurMainlandId = 0;
            bool first = true;
            foreach (StartPoint point in Object.FindObjectsOfType<StartPoint>())
            {
                StartPointData data = new StartPointData();
                data.Pos = point.transform.position;
                data.Rot = point.transform.rotation;
                data.VehicleNpcId = point.vehicleNpcId;
                data.MainlandId = point.mainlandId;
                int camp = (int)point.camp;
                if (!mPoints.ContainsKey(camp))
                {
                    mPoints.Add(camp, new List<StartPointData>());
                }
                mPoints[camp].Add(data);
                if (first)
                {
                    mCurMainlandId = point.mainlandId;
                    first = false;
                }
            }
        }

        /// <summary>
        /// The start points of a camp, or null when it has none.
        /// </summary>
        public List<StartPointData> GetList(ECampIndex camp)
        {
            List<StartPointData> list;
            mPoints.TryGetValue((int)camp, out list);
            return list;
        }
    }
}
