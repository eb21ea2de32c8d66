/// <summary>
/// The usable part of a turret: entering its trigger or using it asks the player to mount, and
/// mounting hands the input to its WeaponController.
/// </summary>
public class InteractiveTurret : InteractionObject
{
    /// <summary>
    /// A disabled turret cannot be mounted.
    /// </summary>
    public bool IsEnable = true;

    /// <summary>
    /// Entering the trigger mounts only when the player faces the turret.
    /// </summary>
    public bool IsCheckEnterAngle;

    /// <summary>
    /// The control that takes the input while the player is mounted.
    /// </summary>
    public TurretControlBase WeaponController;
}
