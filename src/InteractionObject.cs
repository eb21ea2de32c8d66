using UnityEngine;

/// <summary>
/// Something in the level the player can use (a turret to mount); the input processors are asked
/// in turn whether they use it.
/// </summary>
public class InteractionObject : MonoBehaviour
{
}
