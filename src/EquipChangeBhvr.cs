/*
 * Holds an equipment-change screen's widgets as four parallel sets, prefixed Equip1, Equip2,
 * Pet1Equip and Pet2Equip. Each set has an icon, a current-level label, a name label and a fire
 * label, so adding a slot means adding all four fields with its prefix.
 */
using UISystem;
using UnityEngine;

public class EquipChangeBhvr : UIBehavior
{

    public enum GroupKey
    {
        OnClickHide,
        OnClickShow,
        OnClickCompareTo,
        OnClickMainEquipRelace,
        OnClickDeputyEquipRelace,
        OnClickPet1EquipRelace,
        OnClickPet2EquipRelace,

    }

    public UISprite Equip1Icon;			
    public UISprite Equip2Icon;						
    public UISprite Pet1EquipIcon;			
    public UISprite Pet2EquipIcon;			
    public UILabel Equip1CurLevelIndex;	
    public UILabel Equip2CurLevelIndex;	
    public UILabel Pet1EquipCurLevelIndex;	
    public UILabel Pet2EquipCurLevelIndex;	
    public UILabel Equip1Name;				
    public UILabel Equip2Name;				
    public UILabel Pet1EquipName;			
    public UILabel Pet2EquipName;			
    public UILabel Equip1Fire;				
    public UILabel Equip2Fire;				
    public UILabel Pet1EquipFire;			
    public UILabel Pet2EquipFire;			
}
