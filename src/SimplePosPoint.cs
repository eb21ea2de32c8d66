/*
 * Keeps a static list of live typed positions and looks them up by type and index.
 */
using System;
using UnityEngine;
using GameBase;
using System.Collections.Generic;


[AddComponentMenu("AI/SimplePosPoint")]
public class SimplePosPoint : MonoBehaviour
{
  public enum SimplePosPointType
  {
    EnemyPlayer = 0,
    PlayerMercenary,
    EnemyMercenary,
    Player,
    PerformPose,
    PERFORMER_STUDENT,
    PERFORMER_OFFICER,
    PERFORMER_SAGE,
    PLAYER = Player,
    MERCENARY = PlayerMercenary
  }

  public static List<SimplePosPoint> points = new List<SimplePosPoint>();

  /// <summary>
  /// Returns the index-th point of the given type in registration order, or null when index is too
  /// large; e.g. with two Player points, index 1 returns the second and index 2 returns null.
  /// </summary>
  public static SimplePosPoint GetPoint(SimplePosPointType type, int index)
  {
    List<SimplePosPoint> results = points.FindAll(x => x.Type == type);
    if (index < results.Count)
    {
      if (results.Count > 0)
        return results[index];
    }
    return null;
  }

  public SimplePosPointType Type;
  
  public void Start()
  {
    points.Add(this);
  }

  public void OnDestroy()
  {
    points.Remove(this);
  }
}
