/*
 * Declares the delegate signature for loading-progress notifications: a progress type and a float
 * progress.
 */
using UnityEngine;

public class GlobalEvent
{
    public delegate void OnLoadingProgressChanage(LoadingProgressType type, float progress);
}
