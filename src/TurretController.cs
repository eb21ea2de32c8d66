using UnityEngine;
using Gameplay;

/// <summary>
/// The turret of a level: a level action (GotoTurretAction) puts the player on it.
/// </summary>
public class TurretController : TurretControlBase
{
    /// <summary>
    /// The end of the barrel.
    /// </summary>
    public Transform Muzzle;

    /// <summary>
    /// Mounts the player through the turret's usable part.
    /// </summary>
    public void Enter()
    {
        if (GameGlobals.Player != null)
        {
            GameGlobals.Player.EnterTurret(GetComponentInParent<InteractiveTurret>());
        }
    }
}
