/*
 * An attribute that ties a class to one server-to-client packet number. Both constructors end in
 * SetParam, which registers the type with its disconnect and UI flags in
 * NetPackageManager.S2CClassDic, keyed by the number, as soon as the attribute object is built.
 */
using System;
using NetData;

namespace NetData
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class S2CPackageAttribute : System.Attribute
    {
        private ushort mS2CNum;

        private bool mIsDisConn;

        private bool mIsUIProtocol;

        public S2CPackageAttribute(Type type, ushort s2cNum, bool isDisConn, bool isUIProtocol)
        {
            mIsDisConn = isDisConn;
            SetParam(type, s2cNum, isDisConn, isUIProtocol);
        }

        public S2CPackageAttribute(Type type, EProtocolIdServer2Client s2cNum, bool isDisConn, bool isUIProtocol)
        {
            mIsDisConn = isDisConn;
            // The enum overload casts the packet id to ushort, so both overloads share one key
            // space.
            SetParam(type, (ushort)s2cNum, isDisConn, isUIProtocol);
        }

        private void SetParam(Type type, ushort s2cNum, bool isDisConn, bool isUIProtocol)
        {
            mS2CNum = s2cNum;
            mIsDisConn = isDisConn;
            mIsUIProtocol = isUIProtocol;
            // This runs each time the attribute is constructed, which reflection does on every
            // attribute lookup, so repeated lookups add the same key again.
            NetPackageManager.S2CClassDic.Add(s2cNum, new NetPackageManager.Tuple3<Type, bool, bool>(type, isDisConn, isUIProtocol));
        }
    }
}
