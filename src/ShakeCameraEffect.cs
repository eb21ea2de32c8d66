/*
 * Triggers the main camera's shake when this object is closer to the shake component than a given
 * distance.
 */
using UnityEngine;
using GameBase;

public class ShakeCameraEffect : MonoBehaviour, ObNPMemberBase {

    //0 means controller default.
    public void StartShake(int param)
    {
        CameraShakeEffect shakeEffect = Cameras.MainCameraShakeEffect;
        if (shakeEffect != null)
        {
            // For example, param 5 shakes only within 5 units; nothing happens without a shake
            // component.
            float distance = (param == 0) ? shakeEffect.AffectDistance : param;
            if (Vector3.Distance(transform.position, shakeEffect.transform.position) < distance)
            {
                shakeEffect.DoShake();
            }
        }
    }
}
