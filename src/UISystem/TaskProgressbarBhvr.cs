namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskProgressbarView window's prefab.
    /// </summary>
    public class TaskProgressbarBhvr : UIBehavior
    {
        /// <summary>What the bar measures; selects its icon.</summary>
        public enum Type
        {
            ZONE_HP_DESC,
            ENGINE_FUEL,
            ENGINE_FUEL_WARNING,
            FUEL_STOCK,
            BATTLE_TARGET,
            ESCORTED_AI_HP,
        }

        public UISlider ProgressBar;
        /// <summary>The icons, one per Type.</summary>
        public UISprite[] TypeIcons;
    }
}
