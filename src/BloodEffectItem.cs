using UnityEngine;

/// <summary>
/// One blood splash of the screen blood effect.
/// </summary>
public class BloodEffectItem : MonoBehaviour
{
}
