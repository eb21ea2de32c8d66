/*
 * Newbie step entered when GameHallWin opens, but only once the player has at least two tower
 * chapter copies. It then hides other windows, fades buttons, and shows the lotto introduction
 * hint.
 */
using UISystem;
using GameBhv;
using A;

namespace GameGuide.Newbie
{
    public class IntroLotto : GuideStateBase<IntroLotto>
    {
        public IntroLotto()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(GameHallWin);
        }
        public override bool CheckCondition (GuideCondition condition, object subCondition)
        {
            if(!base.CheckCondition(condition, subCondition))
                return false;

            int count = PlayerData.Instance.GetChapterCopyNumWithLevel(EOutlandType.TOWER);
            // The base match must pass first. Then, for example, a count of 1 rejects the trigger
            // and a count of 2 accepts it.
            if(count >= 2)
                return true;

            return false;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            UIManager.HideAllExcept(typeof(GameHallWin));
            GameHallBhvr.Instance.FadeUnjoinButtons();
            GuideBhvr.Instance.SetShowType(GuideBhvr.ShowType.NewbieIntroLotto);
        }
    }
}
