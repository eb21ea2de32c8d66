namespace UISystem
{
    /// <summary>
    /// Logs in again through the channel SDK for an account it logged in before; the SDK answers
    /// through CommonSDKListener.eventLoginCallback.
    /// </summary>
    public class OnSDKSpecialTwice
    {
        private static OnSDKSpecialTwice mInstance;

        public static OnSDKSpecialTwice GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new OnSDKSpecialTwice();
            }
            return mInstance;
        }

        public void Invoke()
        {
            CommonSDKCaller.Relogin();
        }
    }
}
