using System.Collections.Generic;
using UnityEngine;


namespace Gameplay
{
    public sealed class CreateCharPanel : BehaviourLocator<CreateCharPanel, UISystem.CreateCharBhvr>
    {
        private float mRayDistance;
        /// <summary>
        /// Starts empty and collects text input.
        /// </summary>
        public List<string> screenInput = new List<string> { };
        /// <summary>
        /// Remaining times for the two timers.
        /// </summary>
        uint anotherLessTime;
        uint warbandLessTime;
        /// <summary>The head portrait on show, an index into HeadIcon.</summary>
        private int headIndex;

        /// <summary>Opens when the game server asks for a new character.</summary>
        public override void Init()
        {
            SessionService.GetInstance().CreateCharacter += OnCreateCharacter;
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.CreateCharBhvr.GroupKey.CreateChar, CreateChar);
            GetBhvr().RegisterMessage(UISystem.CreateCharBhvr.GroupKey.OnChangeHeadPortrait, OnChangeHeadPortrait);
            GetBhvr().RegisterMessage(UISystem.CreateCharBhvr.GroupKey.ChangeRandomName, ChangeRandomName);
            GetBhvr().RegisterMessage(UISystem.CreateCharBhvr.GroupKey.hide, CloseWindow);
        }

        /// <summary>Opens the panel with the portrait of the job the server suggests.</summary>
        private void OnCreateCharacter(ushort job)
        {
            OpenWindow();
            ShowHeadPortrait(job);
        }

        /// <summary>Sends the typed name; the game server makes the character and lets it in.</summary>
        private void CreateChar()
        {
            string name = GetBhvr().CharName.value;
            if (!string.IsNullOrEmpty(name))
            {
                SessionService.GetInstance().SendEnter(name);
            }
        }

        /// <summary>Shows the next head portrait.</summary>
        private void OnChangeHeadPortrait()
        {
            ShowHeadPortrait(headIndex + 1);
        }

        /// <summary>Shows the one head portrait at that index, counted round the portraits.</summary>
        private void ShowHeadPortrait(int index)
        {
            UISprite[] icons = GetBhvr().HeadIcon;
            if (icons.Length == 0)
            {
                return;
            }
            headIndex = index % icons.Length;
            for (int i = 0; i < icons.Length; i++)
            {
                UISystem.UITools.SetActive(icons[i].gameObject, i == headIndex);
            }
        }

        /// <summary>Fills the name input with a random name from the role name table.</summary>
        private void ChangeRandomName()
        {
            GetBhvr().CharName.value = CSVData.RoleNameCsv.Instance.GetRandomName();
        }
    }
}
