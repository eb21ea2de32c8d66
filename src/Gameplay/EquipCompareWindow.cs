/*
 * Shows two equipments side by side. Compare stores them, opens the window and gives one to each
 * half, then a coroutine on the Bhvr highlights the current-level button after the frame ends. The
 * handlers set in AddBehaviour switch both halves together between current-level and full-level
 * figures, or close the window.
 */
using UnityEngine;
using System.Collections;

namespace Gameplay
{
    public sealed class EquipCompareWindow : BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>
    {
        private IEnumerator ShowLevelButtonRoutine()
        {
            // Waiting for the end of the frame lets the opening and SetEquipItem calls made in
            // Compare's frame finish before the highlight message goes out; DontRequireReceiver
            // keeps the send quiet when nothing on the button answers _Highlight.
            yield return new WaitForEndOfFrame();
            UISystem.UITools.SendMessage(GetBhvr().CurrentLevelButton.gameObject, "_Highlight", SendMessageOptions.DontRequireReceiver);
        }

        private enum AttributeValue
        {
            Damage,
            FiringRate,
            Accurate,
            CirticalStrike,
            Penetrate,
            Clip,
            NumberOfBullets,
            Regain,
        }

        private enum ResultValue
        {
            Up,
            Down,
            Equal,
        }

        private EquipItem leftItem;
        private EquipItem rightItem;

        /// <summary>Opens the compare of two equipments at their current level.</summary>
        public void Compare(EquipItem left, EquipItem right)
        {
            leftItem = left;
            rightItem = right;
            OpenWindow();
            GetBhvr().leftWin.SetEquipItem(left);
            GetBhvr().rightWin.SetEquipItem(right);
            // The routine runs on the Bhvr, so like any Unity coroutine it stops with that
            // component.
            GetBhvr().StartCoroutine(ShowLevelButtonRoutine());
        }

        /// <summary>Answers the current-level and full-level views and close.</summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            EquipCompareBhvr compare = GetBhvr();
            compare.RegisterMessage(EquipCompareBhvr.GroupKey.CurrentLevelCompareBtn, () =>
            {
                compare.leftWin.ShowCurrentWeaponInfoLebal();
                compare.rightWin.ShowCurrentWeaponInfoLebal();
            });
            compare.RegisterMessage(EquipCompareBhvr.GroupKey.FullLevelCompareBtn, () =>
            {
                compare.leftWin.ShowFullWeaponInfoLabel();
                compare.rightWin.ShowFullWeaponInfoLabel();
            });
            compare.RegisterMessage(EquipCompareBhvr.GroupKey.HideBtn, CloseWindow);
        }
    }
}
