/*
 * Holds the equipment level-up screen's widgets: weapon icon, old and new level, coin and
 * added-exp labels, the needed-exp label with its progress bar, and three numbered exp-card slots.
 */
using UISystem;
using UnityEngine;

public class EquipLevelUpBhvr : UIBehavior
{
    /// <summary>
    /// Add and subtract actions come in pairs numbered 1 to 3, matching the numbered button and
    /// count fields below.
    /// </summary>
    public enum GroupKey
    {
        LevelUp,
        AddExpCardClick1,
        SubExpCardClick1,
        AddExpCardClick2,
        SubExpCardClick2,
        AddExpCardClick3,
        SubExpCardClick3,
        OnHide
    };

    public UISprite WeaponIcon;

    public UILabel OldLevel;

    public UILabel Level;

    public UILabel Coin;

    public UILabel AddExpCount;

    public UILabel LvlUpCurLvlupNeedExp;

    public GameObject SubExpCardBtn1;
    public GameObject SubExpCardBtn2;
    public GameObject SubExpCardBtn3;
    public UILabel CardLeftNumber1;
    public UILabel CardLeftNumber2;
    public UILabel CardLeftNumber3;

    public GameObject AddButton1;
    public GameObject AddButton2;
    public GameObject AddButton3;
    public GameObject[] ExpCardSprite;
    public GameObject[] MExpCardSprite;
    public UISlider LvlUpExpProgressBar;
}
