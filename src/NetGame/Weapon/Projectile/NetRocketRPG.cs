/*
 * Rocket that flies in a straight line, because gravity is zeroed after the table load. It
 * explodes on the first hit that is not a teammate of its owner.
 */
namespace NetGame.Weapon.Projectile
{
    using NetGame.Player;
    using NetGame.Weapon.Projectile;
    using UnityEngine;
    public class NetRocketRPG : NetGrenadeRaycast
    {
        public NetRocketRPG()
        {
        }
        protected override void LoadModelPathFromTable()
        {
            base.LoadModelPathFromTable();
            Gravity = new Vector3(0.0f, 0.0f, 0.0f);
            Spinning = false;
            ModelPath = Gameplay.StringTable.ays(60674);
        }
        protected override bool ShouldStopAtHit(RaycastHit hit, float distance, float elapse)
        {
            NetPlayerPawnBase pOwner = GetOwnerPawn();
            // Teammates are passed through whether they are hit through their
            // CharacterController's NetAttackable or through a HitBoxFlag naming the owning pawn.
            if (hit.collider is CharacterController)
            {
                NetAttackable attack = hit.collider.GetComponent<NetAttackable>();
                if (attack != null)
                {
                    if (attack.IsTeammate(pOwner) == true)
                    {
                        return false;
                    }
                }
            }
            HitBoxFlag HitedBoxFlag = hit.collider.GetComponent<HitBoxFlag>();
            if (HitedBoxFlag != null)
            {
                NetPawnBase OtherOwner = HitedBoxFlag.NetOwner;
                if (OtherOwner != null)
                {
                    if (OtherOwner.IsTeammate(pOwner) == true)
                    {
                        return false;
                    }
                }
            }
            // With Velocity at zero, the raycast Tick treats the rocket as at rest, so it moves no
            // further.
            Velocity = Vector3.zero;
            Gravity = Vector3.zero;
            // Only the local owner asks the server for the explosion. Every instance runs
            // ExplodeAt locally and is told whether it is the owner.
            if (IsLocalOwner)
            {
                CallServer((ushort)Net_WeaponFun.AC_ExplodeCS, hit.point);
            }
            ExplodeAt(hit.point, IsLocalOwner);
            return true;
        }
    }
}
