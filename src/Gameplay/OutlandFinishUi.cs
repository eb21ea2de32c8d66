using CSVData;
using UISystem;
namespace Gameplay
{
    public sealed class OutlandFinishUi : BhvrViewBase<OutlandFinishUi, UISystem.OutlandFinishBhvr>
    {
        /// <summary>
        /// Outcome of a finished outland run: success or failure.
        /// </summary>
        public enum FinishType
        {
            Succeed,
            Fail,
        }

        private FinishType finishType;

        /// <summary>Shows the end of the outland run, succeeded or failed.</summary>
        public void ShowFinish(bool succeed)
        {
            finishType = succeed ? FinishType.Succeed : FinishType.Fail;
            OpenWindow();
        }
    }
}
