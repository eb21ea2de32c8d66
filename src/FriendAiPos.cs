/*
 * Keeps a static map from PointId to the live FriendAiPos. A later point with the same id replaces
 * the earlier one, and OnDestroy removes only an entry that still points at this instance.
 */
using System.Collections.Generic;

using UnityEngine;


public class FriendAiPos : MonoBehaviour
{
  public static Dictionary<int, FriendAiPos> SpawnPointHost = new Dictionary<int, FriendAiPos>();

  public int PointId;

  public void Start()
  {
    if (!SpawnPointHost.ContainsKey(PointId))
    {
      SpawnPointHost.Add(PointId, this);
    }
    else
    {
      SpawnPointHost[PointId] = this;
    }
  }

  public void OnDestroy()
  {
    foreach (KeyValuePair<int, FriendAiPos> pair in SpawnPointHost)
    {
      if (pair.Value == this)
      {
        SpawnPointHost.Remove(pair.Key);
        break;
      }
    }
  }
}
