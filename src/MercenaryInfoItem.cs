/*
 * Fills a mercenary detail panel from an equipment item. SetData hides the panel on null.
 * Otherwise it reads the mercenary table row through the item and writes the name, grade, color,
 * level, special text, two skills, stars, icon and description into the assigned widgets. SetData1
 * separately feeds the item's armor equipment into the attached MercenaryAttribute panel; neither
 * call invokes the other.
 */
using UnityEngine;
using CSVData;
using Gameplay;


public class MercenaryInfoItem : MonoBehaviour
{
    public UILabel MercenaryName;
    public UILabel MercenarySpecialDesc;
    public UISprite StarSprite;
    public UISprite MercenaryColor;
    public UISprite MercenaryIcon;
    public UILabel SkillName1;
    public UILabel SkillDesc1;
    public UISprite SkillIcon1;
    public UILabel SkillName2;
    public UILabel SkillDesc2;
    public UISprite SkillIcon2;
    public UILabel Mercenarylvl;
    public UISprite MercenaryGrade;
    public UILabel MercenaryDesc;
    public MercenaryAttribute mercemaryAtr;
    public UILabel level;
    private EquipItem mercenaryAmor;

    public void SetData1(EquipItem mercenary)
    {
        // Expects an EquipmentItem; the armor equipment it returns feeds the attribute panel.
        EquipmentItem mer = mercenary as EquipmentItem;
        mercenaryAmor = mer.GetArmorEquip();
        mercemaryAtr.SatData(mercenaryAmor);
    }
    public void SetData(EquipItem mercenary, bool play = false)
    {
        // A null mercenary hides the whole panel; otherwise the panel is shown again before
        // filling.
        if (mercenary == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        EquipmentItem mer = mercenary as EquipmentItem;
        MercenaryInfoCsv.MercenaryInfo mercenaryInfo = mer.GetMer();

        // Each optional widget is checked for null and skipped when unassigned.
        if (MercenaryName != null)
            MercenaryName.text = mercenaryInfo.Name;


        if (MercenaryGrade != null)
        {
            UISystem.UITools.FillSprite(MercenaryGrade, mercenary.ItemBase.GetGradeName());
        }

        if (MercenaryColor != null)
            MercenaryColor.color = mercenary.TransferWordGetColor();
        if (Mercenarylvl != null)
            Mercenarylvl.text = mercenary.GetItemLevel().ToString();
        if (MercenarySpecialDesc != null)
            MercenarySpecialDesc.text = mercenaryInfo.Special;
        if (SkillName1 != null)
            SkillName1.text = mer.GetPetSkillName(mer.GetFirstSkill());
        if (SkillName2 != null)
            SkillName2.text = mer.GetPetSkillName(mer.GetSecondSkill());

        // The first description slot takes the property text and the second takes the general
        // description, independent of which skill is named above.
        if (SkillDesc1 != null)
            SkillDesc1.text = mer.GetPropertyDesc();
        if (SkillDesc2 != null)
            SkillDesc2.text = mer.GetDesc();

        if (SkillIcon1 != null)
            UISystem.UITools.FillSprite(SkillIcon1, mer.GetFirstSkill().skillIcon);
        if (SkillIcon2 != null)
            UISystem.UITools.FillSprite(SkillIcon2, mer.GetSecondSkill().skillIcon);

        SetStarSprite(mercenary.GetMercenaryStar());
        if (MercenaryIcon != null)
            UISystem.UITools.FillSprite(MercenaryIcon, mercenaryInfo.MercenaryIcon);
        if (MercenaryDesc != null)
        {
            MercenaryDesc.text = mercenaryInfo.MercenaryDesc;
        }
    }

    private void SetStarSprite(uint StarLevel)
    {
       
        // A star level of 3 selects the sprite star_3.
        string spriteName = string.Format("star_{0}", StarLevel);
        UISystem.UITools.FillSprite(StarSprite, spriteName);
    }

}
