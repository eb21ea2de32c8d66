/*
 * Fills a comparison panel for one hole of an equip item, showing the current level and attributes
 * beside those of the next level. SetData reads the hole's current and next property lists and
 * toggles RightPanel against a ConstantTable level cap. It then returns early for holes outside 1
 * to another ConstantTable bound. Property rows are matched by index across TitleName, ProGameObj,
 * Value and NewValue. The predicted power is the current combat power plus the equip table's gain
 * for this type, star, enhance count and hole.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gameplay;

public class EquipEnhanceAttrCtrl : MonoBehaviour {

    public UILabel Name;

    public UILabel Level;

    public UILabel NewLevel;

    public List<UILabel> Value;

    public List<UILabel> NewValue;

    public UILabel Power;

    public UILabel NewPower;

    public List<UILabel> TitleName;

    public List<GameObject> ProGameObj;

    public GameObject RightPanel;

	
	public EquipEnhanceAttrCtrl() {
	}

    public void SetData(EquipItem item,uint hole)
    {

        if (item == null)
        {
            return;
        }
        //当前属性列表
        List<EquipItem.Property> now_atrlist = new List<EquipItem.Property>();
        //下一级属性列表
        List<EquipItem.Property> after_atrlist = new List<EquipItem.Property>();
        now_atrlist = item.GetHolePropertyList(hole);
        after_atrlist = item.GetHolePropertyList_After(hole);
        // This runs before the hole range check, so RightPanel is updated even when the rest of
        // the panel is left untouched.
        if (item.GetHoleLevel(hole) >= (uint)ConstantTable.GetInt(119556))
        {
            //满级了
            RightPanel.SetActive(true);
        }
        else
        {
            RightPanel.SetActive(false);
        }
        if (hole < 1 || hole > (uint)ConstantTable.GetInt(119572))
        {
            return;
        }
        if (null != Level)
        {
            //当前等级
            Level.text = item.GetComponentLevel(hole).ToString();
        }
        if (null != NewLevel)
        {
            //下一等级
            if (item.GetHoleLevel(hole) >= (uint)ConstantTable.GetInt(119576))
            {
                NewLevel.gameObject.SetActive(false);
            }
            else
            {
                NewLevel.gameObject.SetActive(true);
                NewLevel.text = (item.GetComponentLevel(hole) + 1).ToString();
            }
        }

        if (null != TitleName)
        {
            // Rows past the current property list are hidden together with their NewValue.
            // ProGameObj and NewValue need at least as many entries as TitleName.
            for (int i = 0; i < TitleName.Count; ++i)
            {
                if (i >= now_atrlist.Count)
                {
                    ProGameObj[i].gameObject.SetActive(false);
                    NewValue[i].gameObject.SetActive(false);
                }
                else
                {
                    ProGameObj[i].gameObject.SetActive(true);
                    NewValue[i].gameObject.SetActive(true);
                    TitleName[i].text = now_atrlist[i].name;
                }
            }
        }

        if (null != Value)
        {
            // Value labels beyond the property count keep their old text, since the loop stops
            // rather than clearing them.
            for (int j = 0; j < Value.Count; ++j)
            {
                if (j>=now_atrlist.Count)
                {
                    break;
                }
                Value[j].text = now_atrlist[j].value;
            }
        }

        if (null != NewValue)
        {
            for (int z = 0; z < NewValue.Count; ++z)
            {
                if (z >= after_atrlist.Count)
                {
                    break;
                }
                // A next value shows only when its Number grows: 10 to 12 shows 12, while 10 to 10
                // hides the label.
                if (after_atrlist[z].Number > now_atrlist[z].Number)
                {
                    NewValue[z].gameObject.SetActive(true);
                    NewValue[z].text = after_atrlist[z].value;
                }
                else
                {
                    NewValue[z].gameObject.SetActive(false);
                }
                
            }
        }

        //战力
        if (null != Power)
        {
            Power.text = item.GetCombatPower().ToString();
        }

        //下一级战力
        if (null != NewPower)
        {
            // Gain from one more level on this hole is added to the current power, so 500 plus a
            // table gain of 40 shows 540.
            NewPower.text = (item.GetCombatPower() + CSVData.ItemEquipCsv.Instance.GetPowerUp(item.TypeId,item.GetStar(),
                                    SecureUInt.ToValue(item.EnhanceNum),
                                    hole)).ToString();
        }

        if (null!=Name)
        {
            Name.text = ComponentsInfoCsv.Instance.GetHoleNameByType(item.ItemBase.TypeID,hole);
        }
    }

	
}
