using UnityEngine;

/// <summary>
/// One entry of the rob help list.
/// </summary>
public class RobHelpItem : MonoBehaviour
{
    public UILabel NameLabel;
}
