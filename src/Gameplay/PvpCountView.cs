namespace Gameplay
{
    using UISystem;
    
    /// <summary>
    /// Countdown state; values is sized from the table, so currentIndex must stay below
    /// values.Length.
    /// </summary>
    public sealed class PvpCountView : BehaviourLocator<PvpCountView, PVPCountBhvr>
    {
        private int currentIndex;
        private int startValue = ConstantTable.ayn(143708);
        private int[] values = new int[ConstantTable.ayn(143712)];

        /// <summary>Opens the count with the starting target.</summary>
        public void Show()
        {
            Show(startValue);
        }

        /// <summary>Opens the count with the target to reach.</summary>
        public void Show(int targetCount)
        {
            startValue = targetCount;
            currentIndex = 0;
            UITools.FillLabel(GetBhvr().TargetText, targetCount);
            OpenWindow();
        }

        /// <summary>Closes the count.</summary>
        public void Hide()
        {
            CloseWindow();
        }
    }
}
