using UnityEngine;

namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// Instant-hit fire that traces PropertyStatic.BulletCount pellets per shot, each with its own
    /// spread.
    /// </summary>
    public class NetWeapFireShotgun : NetWeapFireInstant
    {
        protected override void FireTrace(Vector3 traceStart, Vector3 traceDir, Vector3 vecRight, Vector3 vecUp)
        {
            for (int i = 0; i < PropertyStatic.BulletCount; i++)
            {
                base.FireTrace(traceStart, traceDir, vecRight, vecUp);
            }
        }
    }
}
