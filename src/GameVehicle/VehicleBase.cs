using UnityEngine;
using GameBase;

namespace GameVehicle
{
    /// <summary>
    /// A pawn that a player drives (a turret, a launcher): it carries one weapon (trackweapon),
    /// plays its own clips (vehicleAnimationState) and its sounds through the AnimEventHandler on
    /// them (turretSingleAudio). InitializeVehicle sets it up on its animation; the subclass then
    /// spawns its weapon.
    /// </summary>
    public class VehicleBase : PawnBase
    {
        protected Transform bodyTransform;
        protected WeaponBase trackweapon;
        protected Animation vehicleAnimationState;
        protected AnimEventHandler turretSingleAudio;

        /// <summary>
        /// The pawn driving the vehicle, or null.
        /// </summary>
        public PawnBase Driver { get; set; }

        public virtual void InitializeVehicle(int weaponUniqueId, Animation anim)
        {
            vehicleAnimationState = anim;
            turretSingleAudio = anim.GetComponent<AnimEventHandler>();
            if (turretSingleAudio == null)
            {
                turretSingleAudio = anim.gameObject.AddComponent<AnimEventHandler>();
            }
        }
    }
}
