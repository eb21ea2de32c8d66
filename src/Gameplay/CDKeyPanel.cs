using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class CDKeyPanel : BehaviourLocator<CDKeyPanel, CDKeyBhvr>
    {
        /// <summary>
        /// Starts empty until the player types a key.
        /// </summary>
        private string _cdKeyContent = "";

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(CDKeyBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessage(CDKeyBhvr.GroupKey.OnClickSubmit, OnClickSubmit);
        }

        /// <summary>
        /// Sends the typed key. An empty key, or a key typed after too many wrong tries, is refused
        /// here with a hint and not sent.
        /// </summary>
        private void OnClickSubmit()
        {
            _cdKeyContent = GetBhvr().KeyInput.value;
            NotifyMessageBox notify = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            if (string.IsNullOrEmpty(_cdKeyContent))
            {
                notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_PleaseInputCdk));
                return;
            }
            if (GameContext<CharacterCDKeyData>.instance.RestTryTimes <= 0)
            {
                notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_TryMuchTimes));
                return;
            }
            ChatRequester.UseCDKey(_cdKeyContent);
        }

        /// <summary>
        /// The server took the key: its gift comes as a mail.
        /// </summary>
        public void OnKeyTaken()
        {
            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_CDKExchangeSuccess));
            if (GetBhvr() != null)
            {
                GetBhvr().KeyInput.value = string.Empty;
            }
            CloseWindow();
        }
    }
}
