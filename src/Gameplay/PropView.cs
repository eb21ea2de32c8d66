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

        /// <summary>The item type UseConfigItem set the panel to.</summary>
        private ItemType configType;

        /// <summary>
        /// Whether the main character carries a prop of this item type with some left.
        /// </summary>
        public bool HasProp(uint itemTypeId)
        {
            return GetCarriedProp(itemTypeId, false) != null;
        }

        /// <summary>
        /// Sets the panel to the carried prop of the given item type; false when the main
        /// character carries none.
        /// </summary>
        public bool UseConfigItem(bool isUsing, ItemType type)
        {
            this.isUsing = isUsing;
            configType = type;
            return GetCarriedProp((uint)type, true) != null;
        }

        /// <summary>
        /// Uses the prop UseConfigItem set; once it is used, the callback is called.
        /// </summary>
        public void UseItem(UsepropCallback callback)
        {
            onUseProp = callback;
            GameBase.Prop prop = GetCarriedProp((uint)configType, true);
            if (prop != null && prop.Use())
            {
                useCount--;
                if (onUseProp != null)
                {
                    onUseProp();
                }
            }
        }

        /// <summary>
        /// Shows the panel while it is usable and hides it when not; force does it even when
        /// the state shown is already that.
        /// </summary>
        public void Refresh(bool force)
        {
            if (force || isShown != IsUsable)
            {
                isShown = IsUsable;
                if (isShown)
                {
                    OpenWindow();
                }
                else
                {
                    CloseWindow();
                }
            }
        }

        /// <summary>
        /// The main character's carried prop of an item id (byType: of an item type) with some left,
        /// or null.
        /// </summary>
        private GameBase.Prop GetCarriedProp(uint id, bool byType)
        {
            GameBase.PlayerPawnBase pawn = Shortcut.GetMainChar();
            if (pawn == null)
            {
                return null;
            }
            for (int i = 0; i < (int)GameBase.PropsContainer.PropSlot.Count; i++)
            {
                GameBase.Prop prop = pawn.CarryProps.GetProp((GameBase.PropsContainer.PropSlot)i);
                if (prop != null && prop.Count > 0 && (byType ? (uint)ItemTypeUtil.ParseItemType(prop.ItemTypeId) : prop.ItemTypeId) == id)
                {
                    return prop;
                }
            }
            return null;
        }
    }
}
