using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// Holds the ally slots in battle, matched by index across the arrays.
    /// </summary>
    public class MercenaryBhvr : UIBehavior
    {
        /// <summary>A click on a team slot (MercenaryPos), its index the param.</summary>
        public enum GroupKey
        {
            OnMercenaryPosClick
        }

        public UISlider[] MercenaryBloods;  //血条
        public GameObject [] MercenaryPos;  //英雄位置
        public UISprite[] MercenaryIcon;   //雇佣兵头像
        public UISprite []SkillIcon;        //技能头像
    }
}
