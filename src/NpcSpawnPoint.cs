/*
 * A runtime spawner filled from an editor NpcStartPoint through LoadData, then driven by Active,
 * repeated OnTick or SpawnNpc calls, and Disable. After activation a start delay counts down, then
 * a bot is created once SpawnInterval has passed since the last spawn, up to MaxSpawnCount spawns;
 * a negative count means no limit. Each spawn copies the point's fields into a fresh NpcSpawnData.
 * OnTick also waits until the level reports no monsters, and it skips creation when the current
 * outland has no table entry.
 */
using System;
using UnityEngine;
using GameAI;
using CSVData;
using Gameplay;


public class NpcSpawnPoint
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
  public int MaxSpawnCount;
  public float SpawnInterval;
  public float DelayTime;
  public float HPpercent = 1.0f;
  public Vector3 Pos;
  public Quaternion Rot;
  public int VehicleNpcId;
  public int LinkedSceneNpc;
  public string TargetType;
  public int InitParam;
  public float Radius;

  bool isActive = false;
  float lastSpawnTime = 0.0f;
  int currentSpawnCount = 0;
  float delayTimer = 0.0f;

  public bool IsActive
  {
    get { return isActive; }
    set { isActive = value; }
  }

  public float LastSpawnTime
  {
    get { return lastSpawnTime; }
    set { lastSpawnTime = value; }
  }

  public float DelayTimer
  {
    get { return delayTimer; }
    set { delayTimer = value; }
  }

  /// <summary>
  /// Restarts the delay from DelayTime but keeps lastSpawnTime and the spawn count.
  /// </summary>
  public void Active()
  {
    isActive = true;
    delayTimer = DelayTime;
  }

  public void Disable()
  {
    isActive = false;
  }

  public void OnTick(SwitchRegistry gameLevel)
  {
    if (true == isActive)
    {
      // The delay counts down by real delta time, and a spawn can happen in the same tick it
      // reaches zero. E.g. 0.01 left with a delta of 0.02: it clamps to 0 and goes on.
      if (delayTimer > 0)
      {
        delayTimer -= TimeSource.GetDeltaTime(true);
        if (delayTimer <= 0)
        {
          delayTimer = 0;
        }
        else
        {
          return;
        }
      }

      // Uses Time.time, while SpawnNpc uses TimeSource time; with lastSpawnTime 0 and
      // SpawnInterval 5, the first spawn waits until Time.time exceeds 5.
      if (Time.time - lastSpawnTime > SpawnInterval)
      {
        // E.g. with MaxSpawnCount 3, spawns run while the count is 0, 1 or 2; with -1 they never
        // stop.
        if (MaxSpawnCount < 0 || currentSpawnCount < MaxSpawnCount)
        {
          // Spawning goes ahead only while no monster of the level is alive.
          if (gameLevel.MonsterCount >= 1)
          {
            return;
          }

          // Stamped before creation, so a missing outland entry or a thrown error still waits a
          // full interval before the next try.
          lastSpawnTime = Time.time;

          NpcSpawnData data = new NpcSpawnData(this);
          try
          {
            int my_id = GameFlow.GetInstance().GetGamePlay().OutlandInfo.GetCurrentId();
            OutlandData od = CSVData.Outland.Instance.GetOutlandDataById(my_id);
            if (od == null)
            {
              // Leaves without counting this attempt, unlike the exception path.
              return;
            }

            AIPawn aiPawn = AIPawn.CreateBot(data, gameLevel);
          }
          catch (Exception ex)
          {
            Debug.LogError("SpawnSceneNPC error: " + ex);
          }
          // Counts the attempt even if CreateBot threw.
          currentSpawnCount++;
        }
      }
    }
  }

  /// <summary>
  /// Same delay and interval rules as OnTick, but on real time and with no count limit or level
  /// check. The count still rises.
  /// </summary>
  public void SpawnNpc(int npcId, SwitchRegistry gameLevel)
  {
    if (true == isActive)
    {
      if (delayTimer > 0)
      {
        delayTimer -= TimeSource.GetDeltaTime(true);
        if (delayTimer <= 0)
        {
          delayTimer = 0;
        }
        else
        {
          return;
        }
      }
      
      if (TimeSource.GetTime(true) - lastSpawnTime > SpawnInterval)
      {
        lastSpawnTime = TimeSource.GetTime(true);

        NpcSpawnData data = new NpcSpawnData(this);
        data.NpcId = npcId;
        try
        {
          AIPawn aiPawn = AIPawn.CreateBot(data, gameLevel);
        }
        catch (Exception ex)
        {
          Debug.LogError("SpawnSceneNPC error: " + ex);
        }
        currentSpawnCount++;
      }
    }
  }

  /// <summary>
  /// Copies the editor settings and resets the runtime state, leaving the point inactive until
  /// Active is called; OutlandStepId is zeroed because NpcStartPoint has no such field.
  /// </summary>
  public void LoadData(NpcStartPoint point)
  {
    Id = point.Id;
    StartGroupId = point.StartGroupId;
    AttackPointGroupId = point.AttackPointGroupId;
    ThreatGroupId = point.ThreatGroupId;
    OutlandStepId = 0;
    NpcId = point.NpcId;
    NpcGroupId = point.NpcGroupId;
    CanEscape = point.CanEscape;
    EscapePoint = point.EscapePoint;
    MaxSpawnCount = point.MaxSpawnCount;
    SpawnInterval = point.SpawnInterval;
    DelayTime = point.DelayTime;
    HPpercent = point.HPpercent;
    VehicleNpcId = point.VehicleNpcId;

    // With a vehicle and a parent, the pose is stored relative to the parent rather than in world
    // space.
    if (VehicleNpcId > 0 && point.transform.parent != null)
    {
      Pos = point.transform.localPosition;
      Rot = point.transform.localRotation;
    }
    else
    {
      Pos = point.gameObject.transform.position;
      Rot = point.gameObject.transform.rotation;
    }

    LinkedSceneNpc = point.LinkedSceneNpc;
    TargetType = point.TargetType;
    InitParam = point.InitParam;

    isActive = false;
    lastSpawnTime = 0;
    currentSpawnCount = 0;
    Radius = point.Radius;
  }
}
