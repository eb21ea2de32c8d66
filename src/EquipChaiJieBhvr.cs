/*
 * Holds an equipment screen's info box, scrolling equipment list and cost label, with one select
 * action.
 */
using UISystem;
using UnityEngine;

public class EquipChaiJieBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnSelectEquip,
    }

    public EquipInfoBox EquipInfo;

    public EndlessList EndlessList;

    public UILabel Cost;
}
