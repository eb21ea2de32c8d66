using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The input of one frame as InputResponder hands it to the input processors.
    /// </summary>
    public static class PlayerInputTypes
    {
        /// <summary>
        /// Move input: a world direction on the ground plane (the stick turned by the player's
        /// facing) and a speed factor from 0 to 1.
        /// </summary>
        public struct MoveInput
        {
            private bool hasInput;
            private Vector3 direction;
            private float speed;

            public MoveInput(Vector3 direction, float speed)
            {
                hasInput = true;
                this.direction = direction;
                this.speed = speed;
            }

            /// <summary>
            /// False when movement input is off; a held-still stick is input with a zero direction.
            /// </summary>
            public bool HasInput()
            {
                return hasInput;
            }

            public Vector3 GetDirection()
            {
                return direction;
            }

            public float GetSpeed()
            {
                return speed;
            }
        }

        /// <summary>
        /// View input: the turn of this frame in degrees, DeltaX about the up axis (yaw) and DeltaY
        /// about the right axis (pitch).
        /// </summary>
        public struct ViewDelta
        {
            public float DeltaX;
            public float DeltaY;

            public ViewDelta(float deltaX, float deltaY)
            {
                DeltaX = deltaX;
                DeltaY = deltaY;
            }

            public bool HasMovement()
            {
                return DeltaX != 0f || DeltaY != 0f;
            }
        }
    }
}
