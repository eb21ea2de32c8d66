using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// The laser sight line on an AI gun: every frame the beam is stretched along its forward axis
    /// up to the first collider in front of it, never beyond the length it was made with.
    /// </summary>
    public class WeaponLaserScope : MonoBehaviour
    {
        private float fullLength;

        public void Start()
        {
            fullLength = transform.localScale.z;
        }

        public void Update()
        {
            float length = fullLength;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit, fullLength))
            {
                length = hit.distance;
            }
            Vector3 scale = transform.localScale;
            scale.z = length;
            transform.localScale = scale;
        }
    }
}
