/*
 * Shows the level before and after a level-up, with an icon for each level when the Bhvr has icon
 * names for them, then opens; its button closes it.
 */
using UnityEngine;
using Font=UnityEngine.Font;

namespace Gameplay
{
    public sealed class LevelUpWindow : BehaviourLocator<LevelUpWindow, UISystem.LevelUpBhvr>
    {
        public int levelUpCount;
        public float levelUpTimer;
        public bool isLevelUpReady = false;

        /// <summary>Closes the window on its button.</summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.LevelUpBhvr.GroupKey.OnHideBtn, CloseWindow);
        }

        /// <summary>Shows the level before and after a level-up, with the level icons, and opens.</summary>
        public void ShowLevelUp(int lastLevel, int level)
        {
            // The number of levels gained: 4 to 6 gives 2.
            levelUpCount = level - lastLevel;
            isLevelUpReady = true;
            UISystem.LevelUpBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.FillLabel(bhvr.BefLevel, lastLevel);
                UISystem.UITools.FillLabel(bhvr.CurLevelIndex, level);
                // The icon names are indexed by level, and the check bounds the new level, so
                // level 6 needs at least 7 names.
                if (bhvr.LevelIconName != null && level < bhvr.LevelIconName.Length)
                {
                    UISystem.UITools.FillSprite(bhvr.LevelIcon1, bhvr.LevelIconName[lastLevel]);
                    UISystem.UITools.FillSprite(bhvr.LevelIcon2, bhvr.LevelIconName[level]);
                }
            }
            OpenWindow();
        }
    }
}
