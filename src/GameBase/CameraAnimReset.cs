/*
 * Returns a camera transform to its parent's origin with no local rotation, either through Reset,
 * which also stops the Animation on the same object, or through OnAnimEnd. CamTransform must be
 * set before either is called.
 */
using UnityEngine;

namespace GameBase
{
    sealed class CameraAnimReset : MonoBehaviour, ObNPMemberBase {
        private Transform camTransform;
        public Transform CamTransform {
            get { return camTransform; }
            set { camTransform = value; }
        }
        public void Reset()
        {
            CamTransform.localPosition = Vector3.zero;
            CamTransform.localRotation = Quaternion.identity;
            GetComponent<Animation>().Stop();
        }
        public void OnAnimEnd(string anim)
        {
            CamTransform.localPosition = Vector3.zero;
            CamTransform.localRotation = Quaternion.identity;
        }
    }
}
