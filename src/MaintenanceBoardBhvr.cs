/*
 * Holds a UITable and an item prefab GameObject for a maintenance board, with one hide key.
 */
using UnityEngine;
using CSVData;
public class MaintenanceBoardBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnHide,
    }
    public UITable Table;
    public GameObject ItemPrefab;
}
