/*
 * Holds inspector references for one component upgrade entry.
 */
using UnityEngine;

public class EquipCompUpItem : MonoBehaviour {

    public UILabel Level;
    public UISprite Icon;
    public GameObject CompUpable;
    public UIToggle CheckBox;
}
