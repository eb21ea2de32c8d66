/*
 * Holds the character creation screen's name input, create button, error label and head icons. It
 * also holds an IsOpenCreateCharWin flag that defaults to false.
 */
using UnityEngine;

namespace UISystem
{
    /// <summary>
    ///     创建角色面
    /// </summary>
    public class CreateCharBhvr : UIBehavior
    {
        public enum GroupKey
        {
            CreateChar,
            OnChangeHeadPortrait,
            ChangeRandomName,
            hide
        }

        public UIInput CharName;

        public UIButton CreateBtn;

        public UILabel ErrorText;

        public UISprite[] HeadIcon;

        public bool IsOpenCreateCharWin;
    }
}
