using UnityEngine;

/// <summary>
/// One reward slot of a result screen.
/// </summary>
public class ResultItem : MonoBehaviour
{
}
