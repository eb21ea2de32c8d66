using UnityEngine;

/// <summary>
/// The head frame item of the head frame window.
/// </summary>
public class HeadBackItem : MonoBehaviour
{
}
