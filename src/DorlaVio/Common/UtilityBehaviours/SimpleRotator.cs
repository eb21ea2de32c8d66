using UnityEngine;

namespace DorlaVio.Common.UtilityBehaviours
{
    /// <summary>
    /// Turns its object every frame by Speed degrees per second (Euler angles, in its own space).
    /// </summary>
    public class SimpleRotator : MonoBehaviour
    {
        /// <summary>
        /// A slow turn about the up axis unless set otherwise.
        /// </summary>
        public Vector3 Speed = new Vector3(0f, 90f, 0f);

        public void Update()
        {
            transform.Rotate(Speed * Time.deltaTime, Space.Self);
        }
    }
}
