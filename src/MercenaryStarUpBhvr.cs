/*
 * Holds a star-up panel: the mercenary info item, a progress slider with its label, an icon, a
 * sound object and a particle effect, with left, right, star-up and hide keys.
 */
using UnityEngine;
public class MercenaryStarUpBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnLeftClick,
        OnRightClick,
        OnStarUpClick,
        OnHide,
    }
    public MercenaryInfoItem MercenaryUiInfo;
    public UILabel StarUpProgressLabel;
    /// <summary>
    /// A UISlider value runs from 0 to 1, so a progress count must become a fraction first.
    /// </summary>
    public UISlider StarUpProgress;
    public UISprite MercenaryIcon;
    public GameObject StarUpSound;
    public ParticleSystem StarUpEffect;
}
