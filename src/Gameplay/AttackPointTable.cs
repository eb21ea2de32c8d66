/*
 * Keeps a static, process-wide registry of attack points grouped by GroupId.
 */
using System.Collections.Generic;
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed class AttackPointTable : ObClassBase
    {
        /// <summary>
        /// A group's list is created on the first registration and stays, even when empty, after
        /// its points are removed. A point added twice is listed twice.
        /// </summary>
        static Dictionary<int, List<AttackPoint>> AttackPointList = new Dictionary<int, List<AttackPoint>>();

        /// <summary>
        /// Files the point under its GroupId.
        /// </summary>
        public static void RegisterAttackPoint(AttackPoint point)
        {
            List<AttackPoint> list;
            if (!AttackPointList.TryGetValue(point.GroupId, out list))
            {
                list = new List<AttackPoint>();
                AttackPointList.Add(point.GroupId, list);
            }
            list.Add(point);
        }

        /// <summary>
        /// Removes the first matching entry under the point's current GroupId. An unknown group or
        /// an unlisted point is ignored.
        /// </summary>
        public static void UnRegisterAttackPoint(AttackPoint point)
        {
            List<AttackPoint> list;
            if (AttackPointList.TryGetValue(point.GroupId, out list))
            {
                list.Remove(point);
            }
        }
    }
}
