/*
 * A data-only component that holds a mainland id, a camp and a vehicle NPC id.
 */
using UnityEngine;
using GameBase;


public class StartPoint : MonoBehaviour
{
  public int mainlandId;
  public Camp camp;

  public int vehicleNpcId;
}
