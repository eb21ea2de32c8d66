/*
 * Holds the login details ChatRequester fills before LoginAuth. ReqBind copies Uid, DeviceId and
 * ServerId from here into a LoginPacket.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class AccountInfo : ObClassBase
    {
        public _LoginType LoginMode;
        public EAccountSystemType AccountSystem;
        public string Account;
        public string Password;
        public uint Uid;
        public uint DeviceId;
        public uint ServerId;
        public ProductInfo CurrentServer;
        private List<ProductInfo> servers = new List<ProductInfo>();

        /// <summary>
        /// Sent as a byte in LoginPacket.LoginMode.
        /// </summary>
        public enum _LoginType
        {
            Login = 0,
            GuestRegister = 1,
            NormalRegister = 2,
        }
    }
}
