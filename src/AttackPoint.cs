/*
 * A grouped attack spot that sits in AttackPointTable while alive and tracks whether it is free,
 * locked or mounted. Lock and Mount only set the state and do not store the pawn argument, so the
 * point records no owner.
 */
using UnityEngine;

using CSVData;
using GameBase;
using Gameplay;


[AddComponentMenu("AI/AttackPoint")]

public class AttackPoint : MonoBehaviour
{
  public enum State
  {
    Free,
    Locked,
    Mounted,
  };

  public int Id;
  public int GroupId;

  private State state = State.Free;

  public void Start()
  {
    AttackPointTable.RegisterAttackPoint(this);
  }

  public void OnDestroy()
  {
    AttackPointTable.UnRegisterAttackPoint(this);
  }

  public bool IsFree
  {
    get { return state == State.Free; }
  }

  public bool IsLocked
  {
    get { return state == State.Locked; }
  }

  public bool IsMounted
  {
    get { return state == State.Mounted; }
  }

  public void Free()
  {
    state = State.Free;
  }

  public void Lock(PawnBase pawn)
  {
    state = State.Locked;
  }

  public void Mount(PawnBase pawn)
  {
    state = State.Mounted;
  }
}
