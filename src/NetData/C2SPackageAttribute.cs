/*
 * Every constructor funnels into SetParam, which stores both numbers and registers the tagged type
 * against its C2S number, and that C2S number against its paired S2C number, in NetPackageManager;
 * overloads without an S2C number pass EP_S2C_INVALID.
 */
using System;
using NetData;

namespace NetData
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class C2SPackageAttribute : Attribute
	{
		private ushort mC2SNum;
		private ushort mS2CNum;

		public C2SPackageAttribute(Type type,ushort c2sNum)
		{
			SetParam(type,c2sNum,(ushort)EProtocolIdServer2Client.EP_S2C_INVALID);
		}

		public C2SPackageAttribute(Type type, EProtocolIdClient2Server c2sNum)
		{
			SetParam(type,(ushort)c2sNum,(ushort)EProtocolIdServer2Client.EP_S2C_INVALID);
		}

		public C2SPackageAttribute(Type type,ushort c2sNum, ushort s2cNum)
		{
			SetParam(type,c2sNum,s2cNum);
		}

		public C2SPackageAttribute(Type type,EProtocolIdClient2Server c2sNum, EProtocolIdServer2Client s2cNum)
		{
			SetParam(type, (ushort)c2sNum, (ushort)s2cNum);
		}

		private void SetParam(Type type, ushort c2sNum, ushort s2cNum)
		{
			this.mC2SNum = c2sNum;
			this.mS2CNum = s2cNum;

			// This runs when reflection creates the attribute instance, not when the class loads.
			NetPackageManager.C2SClassDic.Add(type, c2sNum);
			//S->C的协议应该就在C->S的协议中定义 用0做无效值
			NetPackageManager.ProtocolNumDic.Add(c2sNum, s2cNum);
		}
	}
}
