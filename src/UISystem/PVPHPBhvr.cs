namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpHpView window's prefab: the match's HP display, as HPBhvr's in a level.
    /// </summary>
    public class PVPHPBhvr : UIBehavior
    {
        public UILabel HPText;
        public UISlider HPProgressBar;
        /// <summary>The bar that trails HPProgressBar (displayHp).</summary>
        public UISlider HPWhiteProgressBar;
    }
}
