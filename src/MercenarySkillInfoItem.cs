/*
 * Fills a mercenary skill panel from an equipment item. ShowSkill sets both skill names, both
 * descriptions, the mercenary name and the item level, then calls SetStarSprite to build the star
 * sprite name.
 */
using UnityEngine;

public class MercenarySkillInfoItem : MonoBehaviour
{
    public UILabel labelSkillNameUp;
    public UILabel labelSkillNameDown;

    public UILabel labelDesUp;
    public UILabel labelDesDowm;

    public UILabel labelMercenaryName;
    public UILabel labelMercenaryLevel;

    public UISprite StarSprite;

    public void ShowSkill(Gameplay.EquipItem item)
    {
        // ShowSkill expects an EquipmentItem, because info is dereferenced right after this cast.
        Gameplay.EquipmentItem info = item as Gameplay.EquipmentItem;
        var mercenaryInfo = info.GetMercenaryInfo();

        labelSkillNameUp.text = info.GetFirstSkill().Name;
        labelSkillNameDown.text = info.GetSecondSkill().Name;

        labelDesUp.text = info.GetPropertyDesc();
        labelDesDowm.text = info.GetDesc();

        labelMercenaryName.text = mercenaryInfo.Name;
        labelMercenaryLevel.text = item.GetLv().ToString();

        SetStarSprite(info.Star);
    }

    void SetStarSprite(uint StarLevel)
    {
        // A star level of 3 gives the sprite name "PowerUp/star_3".
        var nextStar = string.Format("PowerUp/star_{0}", StarLevel);
        UISystem.UITools.FillSprite(StarSprite, nextStar);
    }
}
