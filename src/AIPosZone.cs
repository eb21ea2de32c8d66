/*
 * A trigger zone that groups the AIPosPoint children below it and registers itself with the game
 * mode's spawn-point host. Start copies the zone's attack group onto each child point, and a
 * default zone registers at once. Other zones register when a collider carrying a Pawn enters, and
 * every zone unregisters on destroy.
 */
using UnityEngine;
using GameBase;
using CSVData;
using Gameplay;


[RequireComponent(typeof(Collider))]
public class AIPosZone : MonoBehaviour, ObNPMemberBase
{
  public int ZoneId;
  public bool DefaultZone;
  public int AttackPointGroupId;

  public void Start()
  {
    points = GetComponentsInChildren<AIPosPoint>();
    AIPosPoint point;
    for (int index = 0; index < points.Length; index++)
    {
      point = points[index];
      point.AttackPointGroupId = this.AttackPointGroupId;
    }
    if (DefaultZone)
    {
      RegistInam(true);
    }
  }

  public AIPosPoint[] GetNpcStartPoints()
  {
    return points;
  }

  public void OnDestroy()
  {
    RegistInam(false);
  }

  public void OnTriggerEnter(Collider param)
  {
    PlayerPawnBase player = GetPBase(param);
    if (player == null)
    {
      return;
    }

    RegistInam(true);
  }

  private PlayerPawnBase GetPBase(Collider param)
  {
    return param.gameObject.GetComponent<Pawn>();
  }

  private void RegistInam(bool regist)
  {
    if (regist)
    {
      GameFlow.GetInstance().GetGameMode().NpcSpawnPointHost.RegistPosZone(this);
    }
    else
    {
      GameFlow.GetInstance().GetGameMode().NpcSpawnPointHost.UnRegistPosZone(this);
    }
  }

  /// <summary>
  /// Null until Start runs, so GetNpcStartPoints returns null before then.
  /// </summary>
  private AIPosPoint[] points = null;
}
