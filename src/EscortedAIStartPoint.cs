/*
 * Relays players entering a guard zone to subscribers and spawns an NPC at this object on request.
 * The zone handler fires the registered callbacks only for colliders whose object has a
 * PlayerPawnBase. SpawnAI creates the bot from NpcId at this object's world position and rotation.
 */
using System;
using UnityEngine;
using GameBase;
using GameAI;
using Gameplay;


public class EscortedAIStartPoint : MonoBehaviour, ObNPMemberBase
{
  public delegate void PawnEnterZoneNotify(PlayerPawnBase pawn);

  public int NpcId;
  public ZoneTriger GuardZone;

  public void Start()
  {
    if (GuardZone == null)
    {
      return;
    }

    GuardZone.Register(ZoneTrigerEntryNotify, false);
  }

  public void OnDestroy()
  {
    if (GuardZone != null)
    {
      GuardZone.Unregister(ZoneTrigerEntryNotify);
    }
  }

  private void ZoneTrigerEntryNotify(Collider param)
  {
    PlayerPawnBase player = GetPlayer(param);

    if (player == null)
    {
      return;
    }

    if (m_enterZoneFunc != null)
    {
      m_enterZoneFunc(player);
    }
  }

  private PlayerPawnBase GetPlayer(Collider coll)
  {
    if (coll == null)
    {
      return null;
    }

    return coll.gameObject.GetComponent<PlayerPawnBase>();
  }

  public void Register(PawnEnterZoneNotify notify)
  {
    m_enterZoneFunc += notify;
  }

  public void Unregister(PawnEnterZoneNotify notify)
  {
    m_enterZoneFunc -= notify;
  }

  /// <summary>
  /// Returns null when bot creation throws, because the error is only logged, so callers must check
  /// the result.
  /// </summary>
  public AIPawn SpawnAI(SwitchRegistry gameLevel)
  {
    AIPawn aiPawn = null;
    try
    {
      NpcSpawnData data = new NpcSpawnData(NpcId, this.gameObject.transform.position, this.gameObject.transform.rotation);
      aiPawn = AIPawn.CreateBot(data, gameLevel);
    }
    catch (Exception ex)
    {
      Debug.LogError("Spawn escorted AI npc error:" + ex);
    }

    return aiPawn;
  }

  private PawnEnterZoneNotify m_enterZoneFunc;
}
