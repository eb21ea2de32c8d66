using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point in the scene a jumping creature can land on, linked to the points it can jump to
/// next. One creature holds a point at a time.
/// </summary>
public class AIJumpPoint : MonoBehaviour
{
    /// <summary>
    /// The points reachable in one jump from here.
    /// </summary>
    public List<AIJumpPoint> Connections = new List<AIJumpPoint>();

    /// <summary>
    /// Set while a creature stands on this point.
    /// </summary>
    public bool IsOcupied;

    /// <summary>
    /// An inactive point takes no part in path finding.
    /// </summary>
    public bool Invalid
    {
        get { return !gameObject.activeInHierarchy; }
    }

    public Vector3 Position
    {
        get { return transform.position; }
    }
}
