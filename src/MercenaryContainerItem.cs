/*
 * Holds inspector references for one mercenary component row; it has no behaviour.
 */
using UnityEngine;

public class MercenaryContainerItem : MonoBehaviour {
    public UISprite ComponentIcon;
    public UILabel Level;
    public UILabel AttrTitle;
    public UILabel AttrNumber;
    public GameObject IsLvlUpable;
}
