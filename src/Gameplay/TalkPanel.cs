namespace Gameplay
{
    using System.Collections.Generic;

    public sealed class TalkPanel : BehaviourLocator<TalkPanel, UISystem.TalkBhvr>
    {
        private List<CSVData.StoryData> mData;
        private FinishCallBack mFinishCall;
        private int mOpenPanelType;
        private int mStoryId;
        private int mGroupId;

        public TalkPanel()
        {
        }

        public enum EOpenType
        {
            /// <summary>
            /// The values start at 1, so 0 is not a valid open type.
            /// </summary>
            ESmooth = 1,
            EShock,
            ENormal
        }

        public delegate void FinishCallBack();

        /// <summary>
        /// Plays the story group line by line on the talkers of the Bhvr; finishCall runs after the last
        /// line.
        /// </summary>
        public void ShowTalkPopUI(int groupId, FinishCallBack finishCall)
        {
            mData = CSVData.Story.Instance.GetStoryByGroupId(groupId);
            mGroupId = groupId;
            mFinishCall = finishCall;
            mStoryId = 0;
            OpenWindow();
            ShowLine();
        }

        /// <summary>The shown line is done: shows the next one, or ends the talk after the last.</summary>
        public void ShowNextLine()
        {
            mStoryId++;
            ShowLine();
        }

        private void ShowLine()
        {
            if (mData == null || mStoryId >= mData.Count)
            {
                CloseWindow();
                // In a level the talk's end is the level's StoryFinishEvent (as ShowStoryAction sends it when it skips the talk).
                if (GameBase.GamePlay.Instance != null)
                {
                    GameBase.GamePlay.Instance.GameLevel.GetCurLevel().SimpleEventHost.InjectSimpleEvent<GameBase.StoryFinishEvent>(new object[] { mGroupId });
                }
                FinishCallBack callback = mFinishCall;
                mFinishCall = null;
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            CSVData.StoryData data = mData[mStoryId];
            mOpenPanelType = data.OpenType;
            UISystem.TalkBhvr bhvr = GetBhvr();
            for (int i = 0; i < bhvr.Talkers.Length; i++)
            {
                UISystem.UITools.SetActive(bhvr.Talkers[i].gameObject, i == data.Pos);
            }
            bhvr.Talkers[data.Pos].OpenByType((EOpenType)data.OpenType, data.Name, data.Icon, data.Content);
        }
    }
}
