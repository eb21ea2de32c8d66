using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the mailbox, paired with Mailbhvr.
    /// </summary>
    public sealed class MailboxWindow : BehaviourLocator<MailboxWindow, UISystem.Mailbhvr>
    {
        public bool isMailOpen = false;
        public float mailTimer;
        public bool isMailRead;
    }
}
