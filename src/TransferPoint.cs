/*
 * Keeps a static registry of live transfer points and lets callers fetch one by type. An afferent
 * request returns the first registered match; an outgoing request picks a random match.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 传送点。
/// </summary>
[AddComponentMenu ("AI/TransferPoint")]
public class TransferPoint : MonoBehaviour
{
    public enum TransferPointType
    {
        AfferentPoint,
        OutGoingPoint,
        /// <summary>
        /// The escort ship's two points, arrived at in turn: the same two points.
        /// </summary>
        RED = AfferentPoint,
        BLUE = OutGoingPoint
    }

    public TransferPointType type;

    /// <summary>
    /// Shared by all instances. A point joins in Start and leaves in OnDestroy, so it cannot be
    /// found before its Start has run.
    /// </summary>
    public static List<TransferPoint> transferPoints = new List<TransferPoint>();

    public static TransferPoint GetPoint(TransferPoint.TransferPointType type)
    {
        List<TransferPoint> list = transferPoints.FindAll((TransferPoint x) => { return x.type == type; });

        if (type == TransferPointType.AfferentPoint)
        {
            if (list.Count > 0)
            {
                // Registration order decides which afferent point is returned.
                return list[0];
            }
        }
        if (type == TransferPointType.OutGoingPoint)
        {
            if (list.Count > 0)
            {
                return list[RandomUtil.RandomIndex(list.Count)];
            }
        }
        // Reached when no point of the requested type is registered, or for any other type value.
        return null;
    }
    public void Start()
    {
        transferPoints.Add(this);
    }

    public void OnDestroy()
    {
        transferPoints.Remove(this);
    }
}
