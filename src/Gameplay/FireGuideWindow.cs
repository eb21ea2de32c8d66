using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for firing guidance, paired with FireGuidBhvr.
    /// </summary>
    public sealed class FireGuideWindow : BehaviourLocator<FireGuideWindow, UISystem.FireGuidBhvr>
    {
        public bool isGuideShown = false;
        private GuideType guideType = GuideType.ShootFire;

        public enum GuideType
        {
            ShootFire,			//射击
            GrenadeFire,		//手雷
            FR,
            /// <summary>
            /// Count is the number of guide kinds rather than a real kind, so new kinds must be
            /// placed before it.
            /// </summary>
            Count
        }

        /// <summary>Sets the guide the next OpenWin shows.</summary>
        public void SetGuideType(GuideType guideType)
        {
            this.guideType = guideType;
        }

        /// <summary>Opens the window on the guide's text; releasing the check button closes it.</summary>
        public void OpenWin()
        {
            isGuideShown = true;
            UISystem.FireGuidBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                for (int i = 0; i < bhvr.Texts.Length; i++)
                {
                    UISystem.UITools.SetActive(bhvr.Texts[i], i == (int)guideType);
                }
            }
            OpenWindow();
        }

        /// <summary>Whether the window is open.</summary>
        public bool IsOpen()
        {
            return isActive;
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.FireGuidBhvr.GroupKey.OnPressCheck, OnPressCheck);
            GetBhvr().RegisterMessage(UISystem.FireGuidBhvr.GroupKey.OnReleaseCheck, OnReleaseCheck);
        }

        /// <summary>Pressing the guide's button fires the player's weapon, as the fire button does.</summary>
        private void OnPressCheck()
        {
            SetInputFiring(true);
        }

        private void OnReleaseCheck()
        {
            SetInputFiring(false);
            isGuideShown = false;
            CloseWindow();
        }

        private static void SetInputFiring(bool firing)
        {
            GameBase.Weapon weapon = GameFlow.GetMyPlayer().Weapon as GameBase.Weapon;
            if (weapon != null)
            {
                weapon.IsInputFiring = firing;
            }
        }
    }
}
