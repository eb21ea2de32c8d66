using UnityEngine;

/// <summary>
/// Marks an area that draws the monsters (a defence zone's bait, the assistant helicopter); it
/// counts while its object is active, which the level switches (ActiveBaitsAreaAction,
/// DefenceZone.SetBaitActive).
/// </summary>
public class BaitArea : MonoBehaviour
{
}
