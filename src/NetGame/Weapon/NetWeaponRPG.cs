using NetGame.Weapon.WeapFire;
using UnityEngine;

namespace NetGame.Weapon
{
    /// <summary>
    /// A rocket launcher: each shot asks the server to launch a rocket (NetRocketRPG) from the
    /// muzzle along the view.
    /// </summary>
    public class NetWeaponRPG : NetWeapon
    {
        public override void CreateWeaponFire()
        {
            FireMode[(int)EFireMode.MODE_NORMAL] = new NetWeapFireLaunch();
            FireMode[(int)EFireMode.MODE_NORMAL].Initialize(this, EFireMode.MODE_NORMAL);
        }

        public void Launch()
        {
            Vector3 direction = Instigator.GetViewDirection(Vector3.zero);
            CallServer(PRCFuncProtocol.RPC_CA_Launch, GetFirePosition(), direction);
        }
    }
}
