/*
 * Holds the inspector-set references for an area-select screen: open and clear point object arrays
 * and an in-count label.
 */
using UnityEngine;
using UISystem;

public class AreaSelectBhvr : UIBehavior
{
    public enum GroupKey
    {
        Hide,
        Exit,
        LandingPoint
    }

    public GameObject[] OpenPoint;
    public GameObject[] CleraPoint;

    public UILabel InCount;
}
