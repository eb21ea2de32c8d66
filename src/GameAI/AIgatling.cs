/*
 * Implements a machine-gun AI pawn that aims with its right hand bone. Animation setup finds a
 * head bone named in the ai_anim table and the bip01_r_hand bone. Those bones supply the fire
 * position and view direction used by aiming and by the spawned GatlingWeapon. Each LateUpdate
 * resets pitch, aims at a living target beyond FarAwayDistance, and turns the head bone to show
 * that pitch. Brain tuning sets aim parameters, attack range and movement speeds.
 */
using UnityEngine;
using GameBase;
using LocalGame.Weapon.Projectile;
using LocalGame.Weapon;
using Gameplay;

namespace GameAI
{
	/// <summary>
	///AI机枪手
	/// </summary>
	public class AIgatling :AIPawn
	{
        /// <summary>
        /// The prefab name.
        /// </summary>
        public static string prefabName = "ai_gatling";

        Transform boneHead;
        Transform bindBone;

        protected override bool ShouldDissolveOnDeath()
        {
            return true;
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.AI_GATLING;
        }
		protected override void InitializeAnimation (Animation animation)
		{
            base.InitializeAnimation (animation);
            CSVTable animTable = CSVTableBundle.Load ("game_config/shared/pawn/ai_anim");
            string tmAnimBoneName = animTable[AnimTableID]["tm_animation_name"];
            // Scans the children once and stops early when both bones are found; a bone that is
            // never found stays null and the getters fall back to base behaviour.
            foreach (Transform tr in ChildTransforms) {
                if (boneHead == null) {
                    if (tr.name == tmAnimBoneName) {
                        boneHead = tr;
                        continue;
                    }
                }
                if (bindBone == null) {
                    if (tr.name == "bip01_r_hand") {
                        bindBone = tr;
                        continue;
                    }
                }
                if (bindBone != null && boneHead != null) {
                    break;
                }
            }
            animation.cullingType = AnimationCullingType.BasedOnClipBounds;
            // Restricts navigation to the area mask that NavMeshManager returns for deep water.
            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask (NavMeshManager.NavMeshMaskType.DEEP_WATER);
        }

        /// <summary>
        /// Empty override, so the base born-animation coroutine is never started for this pawn.
        /// </summary>
        protected override void StartBornAnimCoroutine (Animation animation)
		{
		}

        protected override void SpawnStartingWeapon ()
		{
            CSVTable npcTable = CSVTableBundle.Load ("game_config/shared/pawn/ai");
            // The weapon id comes from this pawn's row in the ai table and defaults to -1 when it
            // cannot be parsed; zero or negative ids spawn no weapon.
            int npcWeaponWid = CastUtil.ParseInt(npcTable[this.NpcId]["npv_weapon_panel_wid"], -1);
            if (npcWeaponWid > 0)
            {
                GatlingWeapon weapon = GameLevel.SpawnActor<GatlingWeapon>(this, this.transform.position, this.transform.rotation, true);
                weapon.Instigator = this;
                weapon.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon> (npcWeaponWid, 1, ItemOwnerType.NPC, 0);
                weapon.LoadConfig();
                // The weapon gets its instigator, item template and loaded config before
                // ChangeWeapon equips it.
                this.ChangeWeapon (weapon, false, false);

                if (AnimEvents != null)
                {
                    AnimEvents.SetWeaponInfo(npcWeaponWid, 0);  //设置枪支显示
                }
            }
        } 

        public override void PlayFire (bool isLoop)
        {
            base.PlayFire (isLoop);
            // Besides the base fire animation, notifies the behaviour with a fire event along the
            // pawn's forward direction.
            playerEntity.Behavior.DispatchBehaviour (BehaviorEventFactory.CreateFireEvent(Transform.forward, null));
		}

        public override UnityEngine.Vector3 GetViewDirection (Vector3 punchAngle)
        {
            if (bindBone != null) {
                return bindBone.forward;
            }else{
                return base.GetViewDirection(punchAngle);
            }


		}

        public Vector3 GetFirePosition()
        {
            if (bindBone != null) {
                return bindBone.position;
            }
            else{
                return this.GetEyePosition();
            }
        }

        public void LateUpdate ()
        {
            base.LateUpdate ();
            // Pitch starts at zero each frame, so the head stays level unless every check below
            // passes this frame.
            MoveParam.Pitch = 0.0f;
            if(playerEntity != null){
                if (playerEntity.EntityPawn != null) {
                    if (!playerEntity.EntityPawn.Dead) {
                        if (playerEntity.Behavior.Target != null) {
                            PawnBase targetPawn = playerEntity.Behavior.Target.ObjectDrived;
                            if (targetPawn != null) {
                                if (!targetPawn.Dead) {
                                    if (targetPawn.GetDistanceTo (this) > MathConsts.FarAwayDistance) {
                                        Vector3 dirVector = (targetPawn.CenterPosition - GetFirePosition ());
                                        Vector3 tmDir = dirVector.normalized;
                                        playerEntity.Behavior.ViewState.Rotation.SetLookRotation (tmDir);
                                        // The look rotation runs from the hand bone to the
                                        // target's center, and its x Euler angle becomes the
                                        // pitch; eulerAngles reports 0 to 360, so a slight upward
                                        // aim reads near 350.
                                        MoveParam.Pitch = playerEntity.Behavior.ViewState.Rotation.eulerAngles.x;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Quaternion qq = Quaternion.Euler (0, 0, MoveParam.Pitch);
            if (boneHead != null) {
                if (!Dead) {
                    // Runs in LateUpdate after animation has posed the bone, so multiplying by the
                    // inverse z rotation overrides the clip's pose for this frame.
                    boneHead.rotation = boneHead.rotation * Quaternion.Inverse (qq);
                }
            }

        }

        public override Vector3 HeadNamePosition {
            get {
                return this.transform.position + new Vector3 (0, 1.6f, 0);
            }
        }

        protected override void ApplyBrainTuning ()
        {
            base.ApplyBrainTuning ();
            playerEntity.Behavior.edn.Param1 = -45;
            playerEntity.Behavior.edn.Param2 = 45;
            playerEntity.Behavior.edn.Param3 = -45;
            playerEntity.Behavior.edn.Param4 = 45;
            playerEntity.Behavior.edn.Param5 = 135;
            playerEntity.Behavior.edn.Param6 = 145;
            playerEntity.Behavior.edn.Param7 = -35;

            playerEntity.Behavior.AttackRange = 2.8f;
            // WalkSpeed is set to 80% of RunSpeed.
            playerEntity.Behavior.Speeds.WalkSpeed = playerEntity.Behavior.Speeds.RunSpeed * 0.8f;
            // Keeps RunAnimDist just under the walk distance: a WalkAnimDistance of 2.0 gives
            // 1.98.
            playerEntity.RunAnimDist = WalkAnimDistance * 0.99f;
        }

	}
}
