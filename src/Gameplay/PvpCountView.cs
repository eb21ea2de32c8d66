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
    }
}
