/*
 * A scene point that spawns a chosen NPC at its own transform. SpawnNpc builds spawn data from the
 * point, the zone-assigned attack group and the step, then creates the bot and records Time.time.
 * An exception is logged and swallowed, and the spawn time is left unchanged.
 */
using System;

using GameBase;
using GameAI;
using CSVData;
using Gameplay;

using UnityEngine;


public class AIPosPoint : MonoBehaviour
{
  public int Id;

  public int AttackPointGroupId { get; set; }

  public float SpawnInterval;
  public float DelayTimer;
  public float Radius;
  public int GroupId;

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

  public void SpawnNpc(int npcId, SwitchRegistry gameLevel, int step)
  {
    try
    {
      NpcSpawnData data = new NpcSpawnData(this, npcId, AttackPointGroupId);
      data.SpawnByStep = true;
      data.OutlandStepId = step;

      AIPawn bot = AIPawn.CreateBot(data, gameLevel);
      lastSpawnTime = Time.time;
    }
    catch (Exception ex)
    {
      Debug.LogError("SpawnSceneNPC error: " + ex);
    }
  }

  private bool isActive = false;
  private float lastSpawnTime = 0.0f;
}
