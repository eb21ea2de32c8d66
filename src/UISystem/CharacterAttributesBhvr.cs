/*
 * Holds the character attribute screen's widgets. Power, level and defence labels sit beside
 * paired labels and sliders for HP, armor, critical-hit defence rate, reload speed, move speed,
 * prop strength and prop CD. It also holds skin, rank and name widgets, armor component items, and
 * generic property slider and label arrays.
 */
using UnityEngine;

namespace UISystem
{
    public class CharacterAttributesBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnClickWear,
            OneKeyLevelUp,
            OnShow,
            OnHide,
            OneKeyLvUp,
            OnClickLvUp,
            OnComponentClick
        }

        public UILabel characterPower;

        public UILabel CharacterLevel;

        public UILabel CharacterDef;

        public UILabel CharacterHp;

        public UILabel CharacterArmor;

        public UILabel CriticalHitDefenceRate;

        public UILabel ReloadSpeed;

        public UILabel MoveSpeed;

        public UILabel PropStrength;

        public UILabel PropCD;

        public UISlider SliderCharacterHp;

        public UISlider SliderCharacterArmor;

        public UISlider SliderCriticalHitDefenceRate;

        public UISlider SliderReloadSpeed;

        public UISlider SliderMoveSpeed;

        public UISlider SliderPropSrength;

        public UISlider SliderPropCD;

        public UILabel SkinInfo;

        public UISprite SkinIcon;

        public UILabel mARankGrade;

        public UILabel MilitaryRank;

        public EquipCompUpItem[] ArmorComponents;

        public UILabel playerName;

        public UISlider[] PropertySlider;

        /// <summary>
        /// Nine is only the default length, and Unity replaces it with the array saved in the
        /// inspector.
        /// </summary>
        public UILabel[] Propetry = new UILabel[9];
    }
}
