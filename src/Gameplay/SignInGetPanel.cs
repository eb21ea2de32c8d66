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

        /// <summary>
        /// Shows what today's sign-in gave: the items of the reply.
        /// </summary>
        public void ShowMonthSignIn(ZoneDetailPacket packet)
        {
            currentGetType = GetType.GetMonthSignIn;
            mGetRand = packet;
            OpenWindow();
        }

        /// <summary>
        /// Shows that the chest of a number of signed days was taken.
        /// </summary>
        public void ShowSumSignIn()
        {
            currentGetType = GetType.GetSumSignIn;
            mGetRand = null;
            OpenWindow();
        }
    }
}
