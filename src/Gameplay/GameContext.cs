using System.Collections.Generic;

namespace Gameplay
{
    public sealed partial class GameContext : ObClassBase
    {
        public static int SceneCount;

        private static AccountInfo accountInfo = new AccountInfo();
        /// <summary>
        /// These are static, so every GameContext instance shares them. currentHub starts null.
        /// </summary>
        private static Dictionary<uint, CharacterDataHub> characterHubs = new Dictionary<uint, CharacterDataHub>();
        private static CharacterDataHub currentHub = null;
    }
}
