using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Knows the level's pickup start points and switches them on by id or by group.
    /// </summary>
    public class ScenePickupStartPointHost
    {
        private List<PickupStartPoint> mPoints = new List<PickupStartPoint>();

        public ScenePickupStartPointHost()
        {
        }

        /// <summary>
        /// Ties every pickup start point of the scene to the level.
        /// </summary>
        public void Load(Gameplay.SwitchRegistry level)
        {
            foreach (PickupStartPoint point in Object.FindObjectsOfType<PickupStartPoint>())
            {
                point.Init(level);
                mPoints.Add(point);
            }
        }

        public void ActiveById(int id)
        {
            foreach (PickupStartPoint point in mPoints)
            {
                if (point.Id == id)
                {
                    point.Active();
                }
            }
        }

        /// <summary>
        /// Switches on the points of a start group; with randomCount above 0 only that many of them,
        /// picked at random.
        /// </summary>
        public void ActiveByGroupId(int startGroupId, int randomCount)
        {
            List<PickupStartPoint> group = mPoints.FindAll(point => point.StartGroupId == startGroupId);
            while (randomCount > 0 && group.Count > randomCount)
            {
                group.RemoveAt(Random.Range(0, group.Count));
            }
            foreach (PickupStartPoint point in group)
            {
                point.Active();
            }
        }

        public void Clear()
        {
            mPoints.Clear();
        }
    }
}
