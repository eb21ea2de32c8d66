/*
 * Holds a mercenary strength screen: attribute and skill items, images, experience and star
 * progress widgets, equip slots, stat labels, tip objects, and the star-up button's collider and
 * effect objects. It has keys for star-up, component-up, level-up and hiding.
 */
using UnityEngine;
public class MercenaryStrengthBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnStarUpClick,
        OnCompUpClick,
        OnLevelUpClick,
        OnHide,
    }
    public MercenaryAttribute mercenaryAttribute;
    public MercenarySkillInfoItem mercenarySkill;
    public UISprite mercenaryImage;
    public UISprite skillIconUp;
    public UISprite skillIconDown;
    public UILabel ExePieces;
    /// <summary>
    /// The slider takes a 0 to 1 fraction. For example, 30 of 120 pieces is 0.25, shown while
    /// ExePieces carries the text.
    /// </summary>
    public UISlider ExeProgressBar;
    /// <summary>
    /// StarPieces is the slider and StarProgres is the label beside it.
    /// </summary>
    public UISlider StarPieces;
    public UILabel StarProgres;
    public MercenaryContainerItem[] EquipComponents;
    public UILabel MercenaryInfo;
    public UILabel Attack;
    public UILabel Defense;
    public GameObject LevelUpTip;
    public GameObject StarUpTip;
    public UISprite MercenaryColor;
    /// <summary>
    /// This is a BoxCollider, so turning its enabled flag off stops NGUI from delivering clicks to
    /// the star-up button.
    /// </summary>
    public BoxCollider StarUpButton;
    public GameObject StarUpPos;
    public GameObject EffectSound;
}
