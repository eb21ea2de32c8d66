using System.Collections.Generic;

namespace Gameplay
{
    public sealed partial class GameContext : ObClassBase
    {
        public static int SceneCount;

        private static AccountInfo accountInfo = new AccountInfo();
        private static ResourceManager resourceManager = new ResourceManager();
        /// <summary>
        /// These are static, so every GameContext instance shares them. currentHub starts null.
        /// </summary>
        private static Dictionary<uint, CharacterDataHub> characterHubs = new Dictionary<uint, CharacterDataHub>();
        private static CharacterDataHub currentHub = null;

        /// <summary>
        /// The data hub of the character now playing; null before a character has entered the game.
        /// The other accessor names call this.
        /// </summary>
        public static CharacterDataHub GetInstance()
        {
            return currentHub;
        }

        public static CharacterDataHub Instance { get { return GetInstance(); } }

        public static CharacterDataHub Get() { return GetInstance(); }

        public static CharacterDataHub GetCharacterData() { return GetInstance(); }

        public static CharacterDataHub GetPlayer() { return GetInstance(); }

        public static CharacterDataHub GetPlayerData() { return GetInstance(); }

        public static CharacterDataHub GetArchive() { return GetInstance(); }

        public static CharacterDataHub GetGameCenter() { return GetInstance(); }

        public static CharacterQuestData Quest { get { return currentHub != null ? currentHub.GetQuest() : null; } }

        public static CharacterCounterData GetCounterData() { return currentHub != null ? currentHub.GetCounters() : null; }

        public static ResetTimer GetResetTimer() { return currentHub != null ? currentHub.GetResetTimer() : null; }

        public static CharacterBizShopData GetItemBizTemplate() { return currentHub != null ? currentHub.GetBizShop() : null; }

        public static AccountInfo GetAccountInfo() { return accountInfo; }

        /// <summary>
        /// The loader of the models the item windows show.
        /// </summary>
        public static ResourceManager GetResourceManager() { return resourceManager; }

        /// <summary>
        /// The data hub of a character, made on first use; the game loads pawns from it.
        /// </summary>
        public static CharacterDataHub LoadCharacterData(uint cid)
        {
            CharacterDataHub hub;
            if (!characterHubs.TryGetValue(cid, out hub))
            {
                hub = new CharacterDataHub();
                hub.CharacterCid = cid;
                characterHubs.Add(cid, hub);
            }
            return hub;
        }

        /// <summary>
        /// Makes a character the one now playing, as when the server lets it enter the game.
        /// </summary>
        public static CharacterDataHub SetCurrentCharacter(uint cid)
        {
            currentHub = LoadCharacterData(cid);
            return currentHub;
        }

        /// <summary>
        /// Forgets every character, as when going back to the login screen.
        /// </summary>
        public static void ClearCharacters()
        {
            characterHubs.Clear();
            currentHub = null;
        }

        /// <summary>
        /// Advances the current character's stores; called every frame.
        /// </summary>
        public static void UpdateUniTask()
        {
            if (currentHub != null)
            {
                currentHub.Tick();
            }
        }
    }
}
