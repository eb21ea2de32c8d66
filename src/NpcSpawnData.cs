/*
 * Describes one NPC spawn for the bot factory: which NPC, where, and its group, escape and health
 * settings. Three constructors fill it from a bare id and pose, from a table-driven NpcSpawnPoint,
 * or from an AIPosPoint. Each constructor leaves SpawnByStep false for the caller to set, and
 * Clone gives a shallow copy.
 */
using System;
using UnityEngine;
using GameBase;


public class NpcSpawnData : ICloneable
{
  public int Id;
  public int StartGroupId;
  public int AttackPointGroupId;
  public int ThreatGroupId;
  public int OutlandStepId;
  public int NpcId;
  public int NpcGroupId;
  public bool CanEscape;
  public Vector3 EscapePoint;
  public float HPpercent;
  public Vector3 Pos;
  public Quaternion Rot;
  public int VehicleNpcId;
  public int LinkedSceneNpc;
  public string TargetType;
  public int InitParam;
  public bool SpawnByStep;

  /// <summary>
  /// The escape point defaults to the spawn position and HPpercent to 1.0; LinkedSceneNpc,
  /// TargetType and InitParam keep their defaults.
  /// </summary>
  public NpcSpawnData(int npcId, Vector3 pos, Quaternion rot)
  {
    this.NpcId = npcId;
    NpcGroupId = 0;
    AttackPointGroupId = 0;
    this.Pos = pos;
    this.Rot = rot;
    Id = 0;
    StartGroupId = 0;
    ThreatGroupId = 0;
    OutlandStepId = 0;
    CanEscape = false;
    EscapePoint = pos;
    HPpercent = 1.0f;
    VehicleNpcId = 0;
    SpawnByStep = false;
  }

  public NpcSpawnData(NpcSpawnPoint point)
  {
    Id = point.Id;
    StartGroupId = point.StartGroupId;
    AttackPointGroupId = point.AttackPointGroupId;
    ThreatGroupId = point.ThreatGroupId;
    OutlandStepId = point.OutlandStepId;
    NpcId = point.NpcId;
    NpcGroupId = point.NpcGroupId;
    CanEscape = point.CanEscape;
    EscapePoint = point.EscapePoint;
    HPpercent = point.HPpercent;
    Pos = point.Pos;
    Rot = point.Rot;
    VehicleNpcId = point.VehicleNpcId;
    LinkedSceneNpc = point.LinkedSceneNpc;
    TargetType = point.TargetType;
    InitParam = point.InitParam;
    SpawnByStep = false;
  }

  /// <summary>
  /// The pose comes from the point's world transform, and the escape point is Vector3.zero, unlike
  /// the id-and-pose constructor.
  /// </summary>
  public NpcSpawnData(AIPosPoint param, int npcId, int attackPointGroupId)
  {
    NpcId = npcId;
    NpcGroupId = 0;
    AttackPointGroupId = attackPointGroupId;
    Pos = param.transform.position;
    Rot = param.transform.rotation;
    Id = 0;
    StartGroupId = 0;
    ThreatGroupId = 0;
    OutlandStepId = 0;
    CanEscape = false;
    EscapePoint = Vector3.zero;
    HPpercent = 1.0f;
    VehicleNpcId = 0;
    SpawnByStep = false;
  }

  /// <summary>
  /// Returns Pos unchanged, even when NpcSpawnPoint loaded it as a pose relative to a vehicle
  /// parent.
  /// </summary>
  public Vector3 GetWorldSpawnPos()
  {
    Vector3 pos = Pos;
    return pos;
  }

  /// <summary>
  /// Teams are compared by StartGroupId alone, and other must not be null.
  /// </summary>
  public bool IsSameTeam(NpcSpawnData other)
  {
    return StartGroupId == other.StartGroupId;
  }

  public virtual object Clone()
  {
    return MemberwiseClone();
  }
}
