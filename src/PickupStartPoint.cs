/*
 * Drops a group of pickups at this object when activated, unless its Id is in the static list.
 * Register and Unregister edit that shared list, and Init does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameBase;
using Gameplay;


public class PickupStartPoint : MonoBehaviour
{
  /// <summary>
  /// Duplicates are allowed, and each Unregister call removes only one occurrence.
  /// </summary>
  static List<int> mSpawnList = new List<int>();
  public static void Register(int id)
  {
    mSpawnList.Add(id);
  }
  public static void Unregister(int id)
  {
    mSpawnList.Remove(id);
  }

  public int Id;
  public int StartGroupId;
  public int PickupDropGroupId;

  public void Init(SwitchRegistry level)
  {
  }

  public void Active()
  {
    if (mSpawnList.IndexOf(Id) == -1)
    {
      SpawnOne();
    }
  }

  /// <summary>
  /// Drops the pickups of PickupDropGroupId (its pick-drop entries) at this point.
  /// </summary>
  void SpawnOne()
  {
    foreach (DropEntry item in DropMonitor.Instance.GetDropItems(PickupDropGroupId, DropType.CRI_PICK_DROP))
    {
      PickupDropper.Instance.PickUp(transform.position, item.pickupType, item.dropItemId, (int)item.count);
    }
  }
}
