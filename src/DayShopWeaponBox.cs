using UnityEngine;

/// <summary>
/// The weapon box of the day shop tips.
/// </summary>
public class DayShopWeaponBox : MonoBehaviour
{
}
