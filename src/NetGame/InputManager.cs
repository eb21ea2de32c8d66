using UnityEngine;

namespace NetGame
{
    /// <summary>
    /// Fire input of the PvP match: the fire keys (the mouse buttons) and how the held weapon reads
    /// them, which BringUp sets for each weapon.
    /// </summary>
    public class InputManager
    {
        private static InputManager sInstance = new InputManager();

        public static InputManager Instance
        {
            get { return sInstance; }
        }

        /// <summary>
        /// Holding the fire key keeps firing.
        /// </summary>
        public bool HasFireLoop { get; set; }

        /// <summary>
        /// The weapon fires by itself on an aimed target.
        /// </summary>
        public bool IsFireAutomatic { get; set; }

        /// <summary>
        /// Dragging with the right key turns the view (and fires, for prop items).
        /// </summary>
        public bool HasDragToLook { get; set; }

        public bool GetKey(BindingKeyEnum key)
        {
            return Input.GetMouseButton(key == BindingKeyEnum.BK_LEFT ? 0 : 1);
        }
    }
}
