using System;

namespace Gameplay
{
    /// <summary>
    /// An account stored on the device: its name and password, the account system it belongs to,
    /// whether it is a guest account, and when it was last used.
    /// </summary>
    public class UserAccount
    {
        public string UserName = string.Empty;
        public string Password = string.Empty;
        public EAccountSystemType ASType;
        public bool IsGuest;

        /// <summary>
        /// Ticks of the last time the account was used or changed.
        /// </summary>
        public long Timestamp;

        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(UserName); }
        }

        /// <summary>
        /// Turns a guest account into an account of an account system; empty name or password keep
        /// the ones stored.
        /// </summary>
        public void Bind(EAccountSystemType asType, string userName, string password)
        {
            ASType = asType;
            IsGuest = false;
            if (!string.IsNullOrEmpty(userName))
            {
                UserName = userName;
            }
            if (!string.IsNullOrEmpty(password))
            {
                Password = password;
            }
            Timestamp = DateTime.Now.Ticks;
        }
    }
}
