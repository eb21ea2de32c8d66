/*
 * Holds a level-up popup: an icon, label arrays for old and new property values, and an effect
 * position.
 */
using UnityEngine;
public class MercenaryLevelUpBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        hide,
    }
    public UISprite Icon;
    public UILabel[] OldPropetryCount;
    public UILabel[] NewPropetryCount;
    public GameObject pos;
}
