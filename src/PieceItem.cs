using UnityEngine;

/// <summary>
/// The piece (fragment) item of the bag.
/// </summary>
public class PieceItem : MonoBehaviour
{
}
