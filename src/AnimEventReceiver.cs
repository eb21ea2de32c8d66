/*
 * Base component for animation events; each sound and effect hook does nothing unless a subclass
 * overrides it.
 */
using UnityEngine;

public class AnimEventReceiver : MonoBehaviour
{
    public virtual void PlayPlayerSound(SoundType type) { }

    public virtual void PlayWeaponSound(SoundType type) { }

    public virtual void PlayWeaponEffect(EffectType type) { }

    public virtual void PlayPlayerEffect(EffectType type) { }
}
