/*
 * Holds the Text label and the MaintainBoardBtn object of a maintenance message, with hide and
 * update-info keys.
 */
using UnityEngine;
public class MaintenanceMsgBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        OnUpdateInfoClick,
    }

    public GameObject MaintainBoardBtn;
    public UILabel Text;
}
