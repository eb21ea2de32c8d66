using UnityEngine;

namespace GameVehicle
{
    /// <summary>
    /// Sits on a turret's animation object: the turret clips end with an OnStopAnimation event,
    /// which stops the clip so the next Play starts it from the beginning.
    /// </summary>
    public class TurretAnimPlay : MonoBehaviour, AnimBehaviour
    {
        public Animation TurretAnim;

        public void OnStopAnimation(string animName)
        {
            if (TurretAnim != null)
            {
                TurretAnim.Stop(animName);
            }
        }

        /// <summary>
        /// The end of a clip, as the animation's event handler reports it.
        /// </summary>
        public void OnAnimEnd(string anim)
        {
            OnStopAnimation(anim);
        }
    }
}
