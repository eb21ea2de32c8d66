using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with FpsExperienceBhvr.
    /// </summary>
    public sealed class FpsExperienceWindow : BehaviourLocator<FpsExperienceWindow, FpsExperienceBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(FpsExperienceBhvr.GroupKey.EOnLevelClicked, OnLevelClicked);
        }

        /// <summary>
        /// Begins the training level of the clicked row (the training outlands in id order) through
        /// GameFlow, with the playing character as its main cid.
        /// </summary>
        private void OnLevelClicked(int index)
        {
            System.Collections.Generic.List<CSVData.OutlandData> levels = CSVData.Outland.Instance.GetOutlandDataList(EOutlandType.EOutlandType_Newbie);
            if (index < 0 || index >= levels.Count)
            {
                return;
            }
            GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
            param.OutlandId = levels[index].OutlandId;
            param.MainCid = GameContext.GetInstance().Cid;
            CloseWindow();
            GameFlow.GoToNextBattle(param);
        }
    }
}
