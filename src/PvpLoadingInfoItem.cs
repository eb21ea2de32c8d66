using UnityEngine;

/// <summary>
/// One player's slot on the PvP loading screen.
/// </summary>
public class PvpLoadingInfoItem : MonoBehaviour
{
}
