using UnityEngine;

/// <summary>
/// One box icon of the activity task window.
/// </summary>
public class IconCtrlComp : MonoBehaviour
{
}
