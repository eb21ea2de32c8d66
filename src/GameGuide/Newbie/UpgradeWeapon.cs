/*
 * Newbie step entered when CharacterPropsWin opens. It undims the hall and shows the character
 * panel guide.
 */
using UISystem;
using A;

namespace GameGuide.Newbie
{
    public class UpgradeWeapon : GuideStateBase<UpgradeWeapon>
    {
        public UpgradeWeapon()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(CharacterPropsWin);

        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GameHallBhvr.Instance.Undim();
            SelectPropsBhvr.Instance.CharacterPanelShowGuide ();
        }
    }
}
