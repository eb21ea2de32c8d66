/*
 * Relays AI pawns that reach a guard zone to subscribers. Start hooks a handler onto the
 * ZoneTriger, and on each entry the handler looks for an AIPawn on the collider's object; if one
 * is found, it invokes every registered callback. Colliders without an AIPawn are ignored, and
 * with no GuardZone nothing is ever relayed.
 */
using UnityEngine;
using GameBase;
using GameAI;


public class EscortedAIEndPoint : MonoBehaviour, ObNPMemberBase
{
  public delegate void AIEnterZoneNotify(AIPawn ai);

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
    AIPawn pawn = GetAIPawn(param);

    if (pawn == null)
    {
      return;
    }

    if (m_enterZoneFunc != null)
    {
      m_enterZoneFunc(pawn);
    }
  }

  private AIPawn GetAIPawn(Collider coll)
  {
    if (coll == null)
    {
      return null;
    }

    return coll.gameObject.GetComponent<AIPawn>();
  }

  public void Register(AIEnterZoneNotify notify)
  {
    m_enterZoneFunc += notify;
  }

  public void Unregister(AIEnterZoneNotify notify)
  {
    m_enterZoneFunc -= notify;
  }

  private AIEnterZoneNotify m_enterZoneFunc;
}
