/*
 * Shows the current level's stars. OpenWindow starts a coroutine on the Bhvr only when both the
 * Bhvr and a current play exist. The coroutine sets each star's owned mark from the play's
 * achievement center and records the result in StarState.
 */
namespace Gameplay
{
    using System.Collections;

    public sealed class StarsPanel : BehaviourLocator<StarsPanel, UISystem.StarsBhvr>
    {
        private bool[] StarState = new bool[3];

        public StarsPanel()
        {
        }
        
        /// <summary>Opens with the stars of the level's achievements, read once the frame's settling is done.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            if (GetBhvr() != null && GameFlow.GetInstance().GetCurrentPlay() != null)
            {
                GetBhvr().StartCoroutine(_TryShowStars());
            }
        }

        private IEnumerator _TryShowStars()
        {
            yield return new UnityEngine.WaitForEndOfFrame();

            GamePlayAchieve.AchieveCenter achieveCenter = GameFlow.GetInstance().GetCurrentPlay().AchieveCenter;
            // Star slot i is read as AchievePos i, so the order of StarItems must follow the
            // AchievePos values. StarState has three entries, so at most three star slots are
            // expected.
            for (int index = 0; index < GetBhvr().StarItems.Length; index++)
            {
                GamePlayAchieve.AchieveCenter.AchieveState achieveState = achieveCenter.GetAchieveState((GamePlayAchieve.AchievePos)index);
                bool isOwned = GamePlayAchieve.AchieveCenter.AchieveState.OwnedAchieved == achieveState;
                if (isOwned)
                {
                    GetBhvr().StarItems[index].OwnedStar.SetActive(true);
                }
                else
                {
                    GetBhvr().StarItems[index].OwnedStar.SetActive(false);
                }
                this.StarState[index] = isOwned;
            }
        }
    }
}
