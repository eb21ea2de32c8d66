namespace Gameplay
{
    using UnityEngine;

    public sealed class SignInPanel : BehaviourLocator<SignInPanel, SignInBhvr>
    {
        /// <summary>
        /// mAwardHigh is an int field that is only declared here.
        /// </summary>
        private int mAwardHigh;

        public SignInPanel()
        {
        }
    }
}
