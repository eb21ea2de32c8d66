/*
 * Exposes the most recently awakened instance through the static Instance, keeps it alive across
 * scene loads, and clears the reference on destroy.
 */
using UnityEngine;

public class GlobalCoroutine : MonoBehaviour, ObNPMemberBase
{
    static GlobalCoroutine sInstance;

    public static GlobalCoroutine Instance {
        get {
            return sInstance;
        }
    }

    public void Awake()
    {
        sInstance = this;
        DontDestroyOnLoad(this);
    }

    public void OnDestroy()
    {
        sInstance = null;
    }
}
