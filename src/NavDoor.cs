using System.Collections.Generic;
using UnityEngine;
using GameBase;
using Gameplay;

/// <summary>
/// A door of the level that opens or closes the navmesh areas behind it. Components holds, per
/// NavDoorState, the part and the clip that take the door to that state; when the clip sends
/// its animation event (DoorAnimEventReceiver.OnAnim with the state reached), the level's
/// walkable areas follow. SetDoorState only sets the state, as the level loads it.
/// </summary>
public class NavDoor : MonoBehaviour
{
    public enum NavDoorState
    {
        Close,
        Open,
        HalfOpen
    }

    private static List<NavDoor> sDoors = new List<NavDoor>();

    public int DoorId;
    public DoorComponect[] Components = new DoorComponect[0];

    private NavDoorState mState = NavDoorState.Close;

    public static NavDoor GetNavDoor(int doorId)
    {
        foreach (NavDoor door in sDoors)
        {
            if (door != null && door.DoorId == doorId)
            {
                return door;
            }
        }
        return null;
    }

    public void Awake()
    {
        sDoors.Add(this);
        foreach (DoorComponect component in Components)
        {
            if (component != null && component.Obj != null)
            {
                DoorAnimEventReceiver receiver = component.Obj.GetComponent<DoorAnimEventReceiver>();
                if (receiver == null)
                {
                    receiver = component.Obj.AddComponent<DoorAnimEventReceiver>();
                }
                receiver.Owner = this;
            }
        }
    }

    public void OnDestroy()
    {
        sDoors.Remove(this);
    }

    public void SetDoorState(NavDoorState state)
    {
        mState = state;
    }

    /// <summary>
    /// Plays the clip that takes the door to state; without one the walkable areas change at once.
    /// </summary>
    public void GotoDoorState(NavDoorState state)
    {
        mState = state;
        DoorComponect component = (int)state < Components.Length ? Components[(int)state] : null;
        Animation anim = component != null && component.Obj != null ? component.Obj.GetComponent<Animation>() : null;
        if (anim != null && anim[component.AnimName] != null)
        {
            anim.Play(component.AnimName);
        }
        else
        {
            OnAnim((int)state);
        }
    }

    /// <summary>
    /// The door's clip has reached state: the level's navmesh areas are set to it.
    /// </summary>
    public void OnAnim(int state)
    {
        GamePlay gamePlay = GameFlow.GetInstance().GetGamePlay();
        if (gamePlay != null)
        {
            gamePlay.NavMeshManager.ChangeDoorState(DoorId, (NavDoorState)state);
        }
    }
}
