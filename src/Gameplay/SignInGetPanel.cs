namespace Gameplay
{

    public sealed class SignInGetPanel : BehaviourLocator<SignInGetPanel, SignInGetBhvr>
    {
        /// <summary>
        /// Selects which sign-in reward, total or monthly, this panel claims.
        /// </summary>
        private GetType currentGetType;
        private uint mEndlessHandler;
        private ZoneDetailPacket mGetRand;

        public SignInGetPanel()
        {
        }

        public enum GetType
        {
            GetSumSignIn = 0,
            GetMonthSignIn = 1
        }
    }
}
