/*
 * Holds the title list, the table and the LeftTitle label for this window, with keys for toggle
 * selection and hiding.
 */
using UnityEngine;
public class GonggaoBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnToggleSelect,
        OnHide,
    }
    public NormalList TitleList;
    public ListOfTableAndGrid Table;
    public UILabel LeftTitle;
}
