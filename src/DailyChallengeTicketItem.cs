using UnityEngine;

/// <summary>
/// One daily challenge ticket of the day shop.
/// </summary>
public class DailyChallengeTicketItem : MonoBehaviour
{
}
