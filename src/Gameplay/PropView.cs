namespace Gameplay
{
    using UISystem;
    
    /// <summary>
    /// Prop button state. useCount starts from a table value, and onUseProp is called when a prop
    /// is used.
    /// </summary>
    public sealed class PropView : BehaviourLocator<PropView, PropBhvr>
    {
        public bool IsUsable;
        private UsepropCallback onUseProp;
        public int useCount = ConstantTable.ayn(146864);
        private bool isUsing;
        private bool isCooling;
        private bool isShown;
        
        public delegate void UsepropCallback();
    }
}
