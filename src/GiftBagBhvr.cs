/*
 * Holds reward item slots and the NeedDay label for a gift bag window, with one Hide key.
 */
using UnityEngine;
using UISystem;

public class GiftBagBhvr : UIBehavior {

    public enum GroupKey
    {
        Hide,       
    }

    public FirstChargeWinItem[] item;
    public UILabel NeedDay;
}
