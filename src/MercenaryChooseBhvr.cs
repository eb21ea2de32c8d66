/*
 * Holds the EndlessList to choose a mercenary from and an OnPostShowAnim toggle, with hide and
 * item-click keys.
 */
using UnityEngine;
public class MercenaryChooseBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        OnItemClick,
    }
    public EndlessList ListItem;
    public UIToggle OnPostShowAnim;
}
