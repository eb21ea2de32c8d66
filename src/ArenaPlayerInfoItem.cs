using UnityEngine;

/// <summary>
/// One challenger of the arena panel.
/// </summary>
public class ArenaPlayerInfoItem : MonoBehaviour
{
}
