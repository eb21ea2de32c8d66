using UnityEngine;

/// <summary>
/// The level-up material block of an item tip.
/// </summary>
public class ItemLvlupCailiao : MonoBehaviour
{
}
