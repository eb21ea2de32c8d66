/*
 * Holds the equipment enhance screen's references. These are two exp-card subtract buttons with
 * their left-count labels, the level-up, one-level-up, compound and star-up controls, and the
 * level label with its exp bar and needed-exp label. They also include the model view, star
 * progress, component items, the exp chooser panel, weapon attributes and grade, the level-up and
 * star-up red tips, and the exp and star limit labels.
 */
using UnityEngine;
using UISystem;

public class EquipEnhanceBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnStarUpClick,
        OnCompUpClick,
        OnHide,
        OnCompareWeapon,
        OnLevelUpButton,
        OnClickInfo
    };

    public GameObject SubExpCardBtn1;
    public GameObject SubExpCardBtn2;
    public GameObject LevelUpBtn;
    public GameObject OneLevelUpBtn;
    public GameObject CompoundBtn;

    public GameObject[] items; 
    public BoxCollider StarUpButton;
    public UILabel CardLeftNumber1;
    public UILabel CardLeftNumber2;
    public GameObject StarUpPos;
    public GameObject EffectSound;
    public UILabel LevelLabel;
    public UISlider LvlUpExpProgressBar;
    public UILabel LvlUpCurLvlupNeedExp;

    public EquipAttrWithModel EquipModel;

    public UISlider StarPieces;

    public UILabel StarProgres;
    public EquipComponentItem[] EquipComponents;

    public GameObject ChooseExpPanel;

    public WeaponAttributeCommon weaponAttr;
    public UISprite WeaponGrade;
    public UILabel EquipInfo;

    public GameObject LevelUpRedTip;

    public GameObject StarUpRedTip;
    public UILabel expLimit;
    public UILabel startLimit;

}
