using UnityEngine;

/// <summary>
/// The rail the scene's turret rides on; StartMove (TurretMoveAction) plays the track's move
/// animation, set on the prefab.
/// </summary>
public class TrackController : MonoBehaviour
{
    public Animation TrackAnim;
    public string MoveAnimName;

    public void StartMove()
    {
        TrackAnim.Play(MoveAnimName);
    }
}
