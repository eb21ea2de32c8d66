/*
 * Fills a weapon attribute panel from an EquipItem. AttributeLabel stores each attribute's value
 * and a slider ratio: the item's rate divided by the rate of the default item for that attribute,
 * mostly rounded up into bands of a tenth. Update then eases every label and slider from 0 to its
 * target over about a hundred frames, counted by Speed.
 */
using UnityEngine;
using Gameplay;

/// <summary>
/// 武器属性面板相关。
/// </summary>
public class WeaponAttributeCommon : MonoBehaviour
{
    #region Public Func
    /// <summary>
    /// Ini
    /// </summary>
    public void AttributeLabel(EquipItem ItemInfo) {
        // Resetting Speed to 0 restarts the easing in Update for the new item.
        Speed = 0f;  //每个属性面板刚显示时，属性是缓慢变化的
        this.Equip = ItemInfo;

        // 武器评分
        if (null != Power) {  //有些界面算分，有些不算分（背包tips、英雄册、VIP、等级豪礼界面不算分）
            Power.text = ItemInfo.GetScore().ToString();
        }

        // These are the target label values; Update eases toward them.
        mDamage = ItemInfo.GetPower();
        mFiringRate = ItemInfo.GetRate();
        mAccurate = ItemInfo.GetMrc();
        mCirticalStrike = ItemInfo.GetLucky();
        mAmmo = ItemInfo.GetTBC();		
		mClip = ItemInfo.RPM();
        mReloading =ItemInfo.GetRCT();
        mRecoil = ItemInfo.GetRec();
        mRegain = ItemInfo.GetRoc();
        //选择的每个装备的比例
        SliderDamageValue = RoundAttributeValue(ItemInfo.GetPowerRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.POWER).GetPowerRate());
        
        // Each ratio compares the item with the default item for that attribute. For example, a
        // rate of 5 against a default of 20 gives 0.25, which RoundAttributeValue raises to 0.30.
        SliderFiringRateValue = RoundAttributeValue(ItemInfo.GetRateRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.RATE).GetRateRate());
        // Accuracy runs the other way: a lower MRC rate fills more of the slider. For example, a
        // default of 10, an item of 6 and an ACCURATE default of 2 give (10 - 6) / (10 - 2) = 0.5.
        // This ratio is not rounded.
        SliderAccruateValue = (EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.MRC).GetMrcRate() - ItemInfo.GetMrcRate()) / (EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.MRC).GetMrcRate() - EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.ACCURATE).GetMrcRate());
		// Critical strike is a plain ratio to its default and is not rounded.
		SliderCirticalStrikeValue = ItemInfo.GetLuckyRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.LUCKY).GetLuckyRate();
		
        SliderPenetrateValue = RoundAttributeValue(ItemInfo.GetVcp() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.VCP).GetVcp());
		SliderReloadingValue = RoundAttributeValue(ItemInfo.GetRpmRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.RPM).GetRpmRate());
		
        SliderRecoilValue = RoundAttributeValue(ItemInfo.GetRecRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.REC).GetRecRate());
        SliderRegainValue = RoundAttributeValue(ItemInfo.GetRocRate() / EquipItem.DefaultValue(ItemInfo, AttributeCalculate.Define.ROC).GetRocRate());
    }
    #endregion

    #region Private Func
    void Update() { 
        // Once Speed reaches 1, labels and sliders stay at their last values and Update does no
        // more work.
        if (Speed >= 1.0F) {
            return;
        } else { 
            // Speed grows by 0.01 each frame, so the easing takes about 100 frames and its length
            // depends on the frame rate.
            Speed += 0.01F;  //加成面板刚拖出来时，有一个渐变的过程 0-1
        }
        
        // Each label shows the linear step from 0 to its target at the current Speed; for example,
        // at 0.5 a damage of 80 shows 40.
        Damage.text       = Mathf.Lerp(0, mDamage, Speed).ToString();  //标签文本显示缓慢变化
        FiringRate.text   = Mathf.Lerp(0, mFiringRate, Speed).ToString();
        Accurate.text     = Mathf.Lerp(0, mAccurate, Speed).ToString();
        // Critical strike gets the percent sign from the static text table.
        CirticalStrike.text = Mathf.Lerp(0,mCirticalStrike, Speed).ToString() + StaticText.LoadString(StaticText.TextType.EPercentSign);//暴击 添加百分号
        Ammo.text         = Mathf.Lerp(0, mAmmo, Speed).ToString();
        Clip.text         = Mathf.Lerp(0, mClip, Speed).ToString();
        Reloading.text    = Mathf.Lerp(0, mReloading, Speed).ToString();
        Recoil.text       = Mathf.Lerp(0, mRecoil, Speed).ToString();
        Regain.text       = Mathf.Lerp(0, mRegain, Speed).ToString();
        
        // Each slider eases from 0 to its ratio at the same pace as the labels.
        SliderDamage.value           = Mathf.Lerp(0, SliderDamageValue, Speed);   //滑杆缓慢变化
        SliderFiringRate.value       = Mathf.Lerp(0, SliderFiringRateValue, Speed);
        SliderAccruate.value         = Mathf.Lerp(0, SliderAccruateValue, Speed);
        SliderCirticalStrike.value   = Mathf.Lerp(0, SliderCirticalStrikeValue, Speed);
        SliderPenetrate.value        = Mathf.Lerp(0, SliderPenetrateValue, Speed);
        SliderClip.value             = Mathf.Lerp(0, SliderReloadingValue, Speed);
        SliderNumberOfBullets.value  = Mathf.Lerp(0, SliderRecoilValue, Speed);
        SliderRegain.value           = Mathf.Lerp(0, SliderRegainValue, Speed);

        return;
    }

    /// <summary>
    /// Raises a ratio above 0.2 and up to 0.7 to the top of its tenth band: 0.25 becomes 0.30, 0.41
    /// becomes 0.50 and 0.65 becomes 0.70. Values of 0.2 or less, or above 0.7, are returned
    /// unchanged; for example, 0.15 stays 0.15 and 0.85 stays 0.85.
    /// </summary>
    public float RoundAttributeValue(float value) {  //参数是滑杆比例值

        if (0.2f < value) {
            if (value <= 0.30f) {
                return 0.30f;
            }
        }
        
        if (0.30f < value) {
            if (value <= 0.40f) {
                return 0.40f;
            }
        }

        if (0.40f < value) {
            if (value <= 0.50f) {
                return 0.50f;
            }
        }

        if (0.50f < value) {
            if (value <= 0.60f) {
                return 0.60f;
            }
        }

        if (0.60f < value) {
            if (value <= 0.70f) {
                return 0.70f;
            }
        }

        return value;
    }
    #endregion

    #region Data
    [HideInInspector]
    private float mDamage;
    [HideInInspector]
    private float mFiringRate;
    [HideInInspector]
    private float mAccurate;
    [HideInInspector]
    private float mCirticalStrike;
    [HideInInspector]
    private float mAmmo;
    [HideInInspector]
    private float mClip;
    [HideInInspector]
    private float mReloading;
    [HideInInspector]
    private float mRecoil;
    [HideInInspector]
    private float mRegain;

    public UILabel Power;
    public UILabel Damage;
    public UILabel FiringRate;
    public UILabel Accurate;
    public UILabel CirticalStrike;
    public UILabel Ammo;
    public UILabel Clip;
    public UILabel Reloading;
    public UILabel Recoil;
    public UILabel Regain;
    [HideInInspector]
    private float SliderDamageValue;
    [HideInInspector]
    private float SliderFiringRateValue;
    [HideInInspector]
    private float SliderAccruateValue;
    [HideInInspector]
    private float SliderCirticalStrikeValue;
    [HideInInspector]
    private float SliderPenetrateValue;
    [HideInInspector]
    private float SliderReloadingValue;
    [HideInInspector]
    private float SliderRecoilValue;
    [HideInInspector]
    private float SliderRegainValue;
    public UISlider SliderDamage;
    public UISlider SliderFiringRate;
    public UISlider SliderAccruate;
    public UISlider SliderCirticalStrike;
    public UISlider SliderPenetrate;
    public UISlider SliderClip;
    public UISlider SliderNumberOfBullets;
    public UISlider SliderRegain;
    /// <summary>
    /// The item last passed to AttributeLabel.
    /// </summary>
    private EquipItem Equip;
    /// <summary>
    /// The easing progress, from 0 to 1.
    /// </summary>
    private float Speed;
    #endregion
}
