using UnityEngine;

/// <summary>
/// Camera component that switches its image effects on and off together. It is known to
/// EffectDatabase while it is enabled, so EffectDatabase.AutoEnableCameraEffect reaches it.
/// </summary>
public class CameraEffectManager : MonoBehaviour
{
    /// <summary>The image effects this manager switches.</summary>
    public MonoBehaviour[] Effects;

    void OnEnable()
    {
        EffectDatabase.RegisterCameraEffectManager(this);
    }

    void OnDisable()
    {
        EffectDatabase.UnregisterCameraEffectManager(this);
    }

    public void AutoEnableEffect(bool enable)
    {
        if (Effects == null)
        {
            return;
        }
        foreach (MonoBehaviour effect in Effects)
        {
            if (effect != null)
            {
                effect.enabled = enable;
            }
        }
    }
}
