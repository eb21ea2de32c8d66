/*
 * Holds the mercenary selection window's endless list, show-animation toggle and event keys; items
 * read the slot being filled through OnItemClick.
 */
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using UnityEngine;
using GameLogic;
using GameCore;
using UISystem;
using Protocol;
using Utility;

public class ChooseMercenaryBhvr : UIBehavior
{
    public enum GroupKey : int
    {
        OnHide = 0,
        OnItemClick
    }
    public EndlessList ListItem;
    public UIToggle OnPostShowAnim;
}
