namespace Gameplay
{
    using System.Collections.Generic;

    public sealed class TalkPanel : BehaviourLocator<TalkPanel, UISystem.TalkBhvr>
    {
        private List<CSVData.StoryData> mData;
        private FinishCallBack mFinishCall;
        private int mOpenPanelType;
        private int mStoryId;

        public TalkPanel()
        {
        }

        public enum EOpenType
        {
            /// <summary>
            /// The values start at 1, so 0 is not a valid open type.
            /// </summary>
            EOpenSmooth = 1,
            EOpenShock,
            EOpenNormal
        }

        public delegate void FinishCallBack();
    }
}
