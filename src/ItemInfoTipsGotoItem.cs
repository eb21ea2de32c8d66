using UnityEngine;

/// <summary>
/// One "go to" entry of an item tip: the widgets of a place where the item can be had.
/// </summary>
public class ItemInfoTipsGotoItem : MonoBehaviour
{
}
