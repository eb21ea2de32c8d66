/*
 * Defines the three states of the character guide. Start keeps the base settings, IntroCharacter
 * hides the store sign, and Finish waits on StayForSeconds with FirstMsg and shows the sign again.
 */
using UISystem;

namespace GameGuide.Character
{
    public class Start : GuideStateBase<Start>
    {
    }

    /// <summary>
    /// Advances when the Tutorial2 object is clicked; it saves the finish, not its own step.
    /// </summary>
    public class IntroCharacter : GuideStateBase<IntroCharacter>
    {
        public IntroCharacter()
        {
            mCondition = GuideCondition.HasClickObj;
            mSubCondition = typeof(Tutorial2);
            mIsAutoSaveStep = false;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GuideBhvr.Instance.ShowMsg(GuideBhvr.ShowType.FirstMsg);
            GameHallBhvr.Instance.SetStoreSign(false);
            // The finish is saved as soon as this state is entered, before its click condition is
            // met.
            Owner.SaveFinish();
        }
    }
    
    //结束引导
    public class Finish : GuideStateBase<Finish>
    {
        public Finish()
        {
            mCondition = GuideCondition.StayForSeconds;
            mSubCondition = GuideBhvr.ShowType.FirstMsg;
            mIsAutoSaveStep = false;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            // Turns back on the store sign that IntroCharacter switched off.
            GameHallBhvr.Instance.SetStoreSign(true);
        }
    }
}
