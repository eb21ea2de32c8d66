using UnityEngine;
using CSVData;

/// <summary>
/// Holds the red dot, icon, level, attribute and exp references; its SetData and click handler are
/// empty.
/// </summary>
public class EquipEnhanceItem : MonoBehaviour {

    public GameObject RedPot;

    public UISprite CompIcon;

    public UILabel CompLevel;

    public UILabel CompAttribute;

    public UILabel CompExp;

    public void SetData()
    {

    }

    public void OnEnhanceClick()
    {

    }
}
