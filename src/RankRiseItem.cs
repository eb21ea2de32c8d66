using UnityEngine;

/// <summary>
/// One rank row of the challenge rank rise animation.
/// </summary>
public class RankRiseItem : MonoBehaviour
{
}
