using UnityEngine;

/// <summary>
/// The attribute block of an item tip for an equipment without a model.
/// </summary>
public class EquipAttrNoModel : MonoBehaviour
{
}
