/*
 * On Start, moves the cached main camera once to this object's position and rotation.
 */
using UnityEngine;
using GameBase;


public class CameraInitPoint : MonoBehaviour, ObNPMemberBase
{
  public void Start()
  {
    Cameras.CachedMainCamera.transform.position = this.transform.position;
    Cameras.CachedMainCamera.transform.rotation = this.transform.rotation;
  }
}
