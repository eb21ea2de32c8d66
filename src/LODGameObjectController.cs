using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an object shown only at the high graphic quality; the settings switch every marked object
/// on or off.
/// </summary>
public class LODGameObjectController : MonoBehaviour
{
    public static List<GameObject> GOManager = new List<GameObject>();

    private void Awake()
    {
        GOManager.Add(gameObject);
    }

    private void OnDestroy()
    {
        GOManager.Remove(gameObject);
    }
}
