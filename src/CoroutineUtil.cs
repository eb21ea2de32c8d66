using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on the scene's GlobalCoroutine object.
/// </summary>
public static class CoroutineUtil
{
    public static bool IsValid()
    {
        return GlobalCoroutine.Instance != null;
    }

    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        return GlobalCoroutine.Instance.StartCoroutine(routine);
    }

    public static void StopCoroutine(IEnumerator routine)
    {
        GlobalCoroutine.Instance.StopCoroutine(routine);
    }

    /// <summary>Calls back with the request once it is done, whether it failed or not.</summary>
    public static Coroutine StartWWW(WWW www, Action<WWW> callback)
    {
        return StartCoroutine(WaitWWW(www, callback));
    }

    private static IEnumerator WaitWWW(WWW www, Action<WWW> callback)
    {
        yield return www;
        if (callback != null) callback(www);
    }
}
