using UnityEngine;
using Gameplay;

/// <summary>
/// The last shot of a fight, flown by the player.
/// </summary>
public static class LastShot
{
    /// <summary>
    /// The flying shot: while it is the input processor the view input steers it, it flies
    /// forward at Speed, and the camera rides on it.
    /// </summary>
    public class ProjectileImp : MonoBehaviour, IInputProcessor
    {
        /// <summary>
        /// Flight speed in units per second.
        /// </summary>
        public float Speed;

        private bool active;
        private ShotCamera shotCamera;

        public EntityPlan CameraBehaviour
        {
            get
            {
                if (shotCamera == null)
                {
                    shotCamera = new ShotCamera(transform);
                }
                return shotCamera;
            }
        }

        public bool IsActive
        {
            get { return active; }
        }

        public void Update()
        {
            transform.position += transform.forward * Speed * TimeSource.GetDeltaTime(false);
        }

        public void ctrlacti()
        {
            active = true;
        }

        public bool ctrlPreDeac()
        {
            return true;
        }

        public void ctrlDeact()
        {
            active = false;
        }

        public bool beginFire()
        {
            return true;
        }

        public bool endFire()
        {
            return true;
        }

        public bool CanExit()
        {
            return false;
        }

        /// <summary>
        /// Turns the shot by the view input; the move input is taken and ignored.
        /// </summary>
        public bool viewProcess(float deltaTime, PlayerInputTypes.MoveInput move, PlayerInputTypes.ViewDelta view)
        {
            if (view.HasMovement())
            {
                transform.rotation = Quaternion.AngleAxis(view.DeltaX, Vector3.up) * transform.rotation * Quaternion.AngleAxis(view.DeltaY, Vector3.right);
            }
            return true;
        }

        public bool CanUse(InteractionObject obj)
        {
            return true;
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
            return true;
        }
    }

    /// <summary>
    /// Puts the camera on the shot.
    /// </summary>
    private sealed class ShotCamera : EntityPlan
    {
        private Transform shot;

        public ShotCamera(Transform shot)
        {
            this.shot = shot;
        }

        public override void Execute()
        {
        }

        public override Transform GetTargetTransform()
        {
            return shot;
        }
    }
}
