/*
 * Passes an integer animation event on to its NavDoor owner. DoorComponect pairs a GameObject with
 * an animation name.
 */
using UnityEngine;
using System;

[Serializable]
public class DoorComponect
{
    public GameObject Obj;
    public string AnimName;
}

public class DoorAnimEventReceiver : MonoBehaviour , ObNPMemberBase
{
    public NavDoor Owner;

    public void OnAnim(int param)
    {
        if (Owner != null)
            Owner.OnAnim(param);
    }
}
