using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// 电影模式的界面
    /// </summary>
    public sealed class MovieMode : BehaviourLocator<MovieMode,UISystem.MovieModeBhvr>
    {
        /// <summary>
        /// Component types to hide while movie mode is active.
        /// </summary>
        private System.Type[] hudTypes;

        private System.Type[] panelTypes;

        private System.Type[] chatTypes;

        /// <summary>Opens the movie bars.</summary>
        public void Show()
        {
            OpenWindow();
        }

        /// <summary>Closes the movie bars.</summary>
        public void Hide()
        {
            CloseWindow();
        }
    }
}
