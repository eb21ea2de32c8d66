/*
 * Drives a turret vehicle. InitializeVehicle spawns a TurretMachineGun and loads its config, adds
 * end-of-clip events to the idle and shoot clips, attaches TurretAnimPlay, starts the idle clip
 * and scales the shoot clip to the fire rate. The eye position and view direction come from
 * Turret.Muzzle, so Turret must be set before they are asked for.
 */
using System;
using UnityEngine;
using GameWeapon;
using GameAI;
using GameBase;
using Gameplay;
using LocalGame.Weapon;

namespace GameVehicle
{
	public class VehicleDriveTurret : VehicleBase
	{
		Vector3 EyePosition;
		
		TurretController turret;
		public TurretController Turret
		{
			get { return turret; }
			set { turret = value; }
		}
		
		public override void InitializeVehicle(int weaponUniqueId, Animation anim)
		{
			base.InitializeVehicle(weaponUniqueId, anim);
			
			//调整炮塔位置			
			bodyTransform = transform;
			
			trackweapon = GameLevel.Spawn<TurretMachineGun>(transform.position, transform.rotation, false );
			trackweapon.Instigator = this;
			
			Type[] empytTypeList = new Type[] { typeof(SealedManagedObject), };
			
			((TurretMachineGun) trackweapon).LoadConfig(new int[] { weaponUniqueId }, empytTypeList );
			
			string[] stopAnimNames = new string[] { "TurretIdle", "TurretShoot"};
			foreach (string animName in stopAnimNames)
			{
				AnimationEvent stopAnimEvent = new AnimationEvent();
				AnimationState state = vehicleAnimationState[animName];
				state.wrapMode = WrapMode.Clamp;
				stopAnimEvent.functionName = "OnStopAnimation";
				// With Clamp wrap, the clip holds its last frame and the event fires once at the
				// clip's end; DontRequireReceiver avoids an error when no OnStopAnimation method
				// exists.
				stopAnimEvent.time = state.length;
				stopAnimEvent.stringParameter = animName;
				stopAnimEvent.messageOptions = SendMessageOptions.DontRequireReceiver;  //当脚本检测不到event的receiver函数就不执行
				state.clip.AddEvent(stopAnimEvent);
			} 
			
			TurretAnimPlay animPlay = vehicleAnimationState.gameObject.AddComponent<TurretAnimPlay>();
			animPlay.TurretAnim = vehicleAnimationState;
			
			bool res = vehicleAnimationState.Play("TurretIdle");
			
			//调整动画文件播放速度
			AnimationState shootAniState = vehicleAnimationState["TurretShoot"];
			// The speed is length times ShootInterval divided by 0.55; for example, a 1.1 s clip
			// with ShootInterval 0.11 gives 1.1 / 5 = 0.22.
			vehicleAnimationState.SetSpeed("TurretShoot", shootAniState.length / (0.55f / trackweapon.ItemWeapon.ShootInterval) );
			turretSingleAudio.AnimObject = animPlay;
		}
		
		public override Vector3 GetEyePosition()
	    {
	        return this.Turret.Muzzle.position;
	    }
		
		public override Vector3 GetViewDirection(Vector3 punchAngle)
	    {
			// The muzzle's negative right axis serves as its forward direction.
			return (-this.Turret.Muzzle.right);
	    }
		
		/// <summary>
		/// Clamps an angle into [G, H], and a value strictly inside is returned unchanged. Example:
		/// G -30, H 30, MyF -40 becomes G 330, H 390, MyF 320, which is clamped to 330 and returned
		/// as 330.
		/// </summary>
		private float InterpolateF(float MyF, float G, float H)
     	{
            if(MyF > G)
            	if(MyF < H)  
            		return MyF;
			if(G < 0) 
			{
	            G += 360;
	            H += 360;
	            if (MyF < 0) MyF += 360;
	        }
	        if (MyF < G) MyF = G;
	        else if (MyF > H) MyF = H;
	        return MyF % 360;
	     }
		
		public override Vector3 LimitCameraView(Vector3 eulerAngles)
		{
 		    return eulerAngles;
		}
		
		public override void PlayFire(bool isLoop)
		{
			base.PlayFire(isLoop);
			
			bool res = vehicleAnimationState.Play("TurretShoot");
		}
		
		public void StopWeaponSound()
		{
			if(turretSingleAudio == null)
			{
				return;
			}
			// Only the Reload sound is stopped.
			AudioSource audio = turretSingleAudio.GetAudio(SoundType.Reload);
			if(audio != null)
			{
				audio.Stop();
			}
		}
		
		public void Quit()
		{
			if(GameGlobals.Player != null)
			{
				// Disables the player's input responder, then calls QuitHandle on whatever Disable
				// returns.
				GameGlobals.Player.InputResponser.Disable().QuitHandle();
			}
		}
	}
}
