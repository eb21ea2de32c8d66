/*
 * Holds a confirm and cancel dialog's cost label and icon sprite.
 */
using ResManage;
using UISystem;
using UnityEngine;

public class BuyTrumpeBhvr : UIBehavior
{
    public enum GroupKey
    {
        confirm,
        cancel
    }

    public UILabel costNum;
    public UISprite spriteIcon;
}
