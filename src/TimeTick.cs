/*
 * Starts an app-wide TimeSource in Awake and advances it every frame in Update.
 */
using Gameplay;
using UnityEngine;

public class TimeTick : MonoBehaviour
{
    private TimeSource mAppTimeScope = new TimeSource();

    public void Awake()
    {
        this.mAppTimeScope.InitStartTime();
    }

    public void Update()
    {
        this.mAppTimeScope.ScopedUpdate();
    }
}
