using UnityEngine;

/// <summary>
/// The head icon item of the head icon window.
/// </summary>
public class HeadIconItem : MonoBehaviour
{
}
