/*
 * Editor-placed settings for one NPC spawn, read by NpcSpawnPoint.LoadData; beyond comparing teams
 * by StartGroupId, it has no behaviour of its own. HPpercent defaults to 1.0.
 */
using UnityEngine;


[AddComponentMenu("AI/NpcStartPoint")]
public class NpcStartPoint : MonoBehaviour
{
  public int Id;
  public int StartGroupId;
  public int AttackPointGroupId;
  public int ThreatGroupId;
  public int NpcId;
  public int NpcGroupId;

  public bool CanEscape;
  public Vector3 EscapePoint;

  public int MaxSpawnCount;
  public float SpawnInterval;
  public float DelayTime;
  public float HPpercent = 1.0f;
  public int VehicleNpcId;
  public int LinkedSceneNpc;
  public float Radius;
  public string TargetType;
  public int InitParam;

  public bool
  IsSameTeam(NpcStartPoint other)
  {
    return StartGroupId == other.StartGroupId;
  }
}
