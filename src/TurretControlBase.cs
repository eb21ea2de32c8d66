using UnityEngine;
using Gameplay;
using GameBase;

/// <summary>
/// A turret's control: while the player is mounted it is the first input processor, turning the
/// turret with the view input and firing its weapon with the fire input; the camera sits on its
/// camera point.
/// </summary>
public class TurretControlBase : MonoBehaviour, IInputProcessor
{
    /// <summary>
    /// Whether the player may leave the turret (on damage, on leaving its trigger, on quit).
    /// </summary>
    public bool IsCanLeave;

    /// <summary>
    /// Where the camera sits while mounted; the turret itself when not set.
    /// </summary>
    public Transform CameraPoint;

    /// <summary>
    /// The weapon the fire input fires.
    /// </summary>
    public WeaponBase Weapon;

    /// <summary>
    /// Range of the turret's pitch in degrees (negative looks up).
    /// </summary>
    public float PitchMin;
    public float PitchMax;

    private bool active;
    private float pitch;
    private float yaw;
    private TurretCamera turretCamera;

    /// <summary>
    /// The camera mode that follows the camera point.
    /// </summary>
    public EntityPlan Camera
    {
        get
        {
            if (turretCamera == null)
            {
                turretCamera = new TurretCamera(this);
            }
            return turretCamera;
        }
    }

    /// <summary>
    /// True while the turret is an input processor.
    /// </summary>
    public bool IsActive
    {
        get { return active; }
    }

    /// <summary>
    /// Takes the turret's current facing as the start of the view.
    /// </summary>
    public void ctrlacti()
    {
        active = true;
        Vector3 angles = transform.localEulerAngles;
        pitch = angles.x > 180f ? angles.x - 360f : angles.x;
        yaw = angles.y;
    }

    public bool ctrlPreDeac()
    {
        return true;
    }

    /// <summary>
    /// Leaving the turret lets go of the trigger.
    /// </summary>
    public void ctrlDeact()
    {
        endFire();
        active = false;
    }

    public bool beginFire()
    {
        if (Weapon != null)
        {
            Weapon.ClientStartFire(MouseKey.MOUSE_KEY_BUTTON0);
        }
        return true;
    }

    public bool endFire()
    {
        if (Weapon != null)
        {
            Weapon.ClientStopFire(MouseKey.MOUSE_KEY_BUTTON0);
        }
        return true;
    }

    /// <summary>
    /// Quitting takes the player off the turret when leaving is allowed.
    /// </summary>
    public bool CanExit()
    {
        if (!IsCanLeave)
        {
            return false;
        }
        if (GameGlobals.Player != null)
        {
            GameGlobals.Player.ExitTurret();
        }
        return true;
    }

    /// <summary>
    /// Turns the turret by the view input; the move input is taken and ignored while mounted.
    /// </summary>
    public bool viewProcess(float deltaTime, PlayerInputTypes.MoveInput move, PlayerInputTypes.ViewDelta view)
    {
        if (view.HasMovement())
        {
            pitch = Mathf.Clamp(pitch + view.DeltaY, PitchMin, PitchMax);
            yaw += view.DeltaX;
            transform.localRotation = Quaternion.Euler(pitch, yaw, 0f);
        }
        return true;
    }

    public bool CanUse(InteractionObject obj)
    {
        return false;
    }

    public bool OnStartCrouch()
    {
        return true;
    }

    public bool OnStopCrouch()
    {
        return true;
    }

    public bool OnReload()
    {
        if (Weapon != null)
        {
            Weapon.StartReload();
        }
        return true;
    }

    /// <summary>
    /// Puts the camera on the turret's camera point.
    /// </summary>
    private sealed class TurretCamera : EntityPlan
    {
        private TurretControlBase turret;

        public TurretCamera(TurretControlBase turret)
        {
            this.turret = turret;
        }

        public override void Execute()
        {
        }

        public override Transform GetTargetTransform()
        {
            return turret.CameraPoint != null ? turret.CameraPoint : turret.transform;
        }
    }
}
