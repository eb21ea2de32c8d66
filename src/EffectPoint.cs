using UnityEngine;

/// <summary>
/// A point on a model (a weapon's muzzle, a hand) where effects of one type are shown. Play puts a
/// copy of the effect prefab on the point; a later Play replaces it.
/// </summary>
public class EffectPoint : MonoBehaviour
{
    public EffectType type;
    public bool isMuzzle;

    private GameObject mEffect;

    public void Play(GameObject prefab)
    {
        if (prefab == null)
        {
            return;
        }
        DestroyEffect();
        mEffect = Object.Instantiate(prefab, transform.position, transform.rotation);
        mEffect.transform.parent = transform;
        mEffect.SetActive(true);
        foreach (ParticleSystem particle in mEffect.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
    }

    /// <summary>
    /// Hides the shown effect; the next Play shows a fresh copy.
    /// </summary>
    public void Stop()
    {
        if (mEffect != null)
        {
            mEffect.SetActive(false);
        }
    }

    public void DestroyEffect()
    {
        if (mEffect != null)
        {
            Object.Destroy(mEffect);
            mEffect = null;
        }
    }
}
