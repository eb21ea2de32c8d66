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
    }
}
