/*
 * Keeps an animated camera from being pushed into walls. In each LateUpdate while its Animation
 * plays, it sphere-casts on the Default layer from last frame's position to the current one. If
 * the hit object has no CharacterController in its parents, the camera is put back.
 */
using UnityEngine;

namespace GameBase
{
    sealed class CameraPreventCollide : MonoBehaviour {
        private Transform cachedTransform;
        private Animation cachedAnim;
        private Vector3 lastPosition;

        public void Start() {
            cachedAnim = GetComponent<Animation>();
            cachedTransform = transform;
            lastPosition = cachedTransform.position;
        }

        public void LateUpdate() {
            // 为了让相机抖动和左右晃动不挤到墙里去
            if (cachedAnim.isPlaying) {
                Vector3 dirVec = cachedTransform.position - lastPosition;
                float dist = dirVec.magnitude;
                RaycastHit hitInfo;

                if (Physics.SphereCast(lastPosition, 0.05f, dirVec.normalized, out hitInfo, dist, 1 << PhysicsLayer.Default)) {
                    CharacterController controller = hitInfo.transform.GetComponentInParent<CharacterController>();
                    if (controller == null) {
                        cachedTransform.position = lastPosition;
                    }
                }
            }
            // Recorded every frame, even when nothing plays, so the next cast starts from where
            // the camera really was.
            lastPosition = cachedTransform.position;
        }
    }
}
