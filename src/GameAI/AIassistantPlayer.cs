/*
 * Sets up an AI pawn whose bones, animations and weapon come from the "player_shape" and
 * "npc_shape" CSV tables, and which is put on the player team. LoadNpcTemplateData fills AnimRes
 * and the animation names, and CollectPreloadPaths copies MeshRes and AnimRes into the base paths.
 * MeshRes, BodyShape and WeaponUniqueID must be set before these overrides read them.
 * InitializeAnimation records the hand bone that LateUpdate re-rotates every frame.
 * ApplyBrainTuning replaces the base AI tuning with values from the constant table.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameAI
{
    public class AIassistantPlayer : AIPawn
    {
        /// <summary>
        /// Hand bone found in InitializeAnimation; it is null until then, and LateUpdate skips its
        /// correction while it stays null.
        /// </summary>
        private Transform _ModelTopHolderTarget;

        public static string prefabName = "AIAssistantPlayer";

        protected override bool ShouldDissolveOnDeath()
        {
            return true;
        }

        /// <summary>
        /// MeshRes, BodyShape and WeaponUniqueID are inputs read by the overrides below; CID is
        /// passed to ItemGenerator along with the starting weapon.
        /// </summary>
        public string MeshRes { get; set; }
        public string AnimRes { get; set; }
        public uint CID { get; set; }
        public uint WeaponUniqueID { get; set; }
        public int BodyShape { get; set; }

        /// <summary>
        /// Only written by LoadNpcTemplateData, from the same player_shape row as AnimRes.
        /// </summary>
        public string BreathAnim { get; private set; }
        public string MoveAnim { get; private set; }
        public string ReloadAnim { get; private set; }
        public string ShootAnim { get; private set; }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.EPAWN_TYPE_ASSISTANT_PLAYER;
        }

        protected override void InitializeAnimation(Animation __Com)
        {
            base.InitializeAnimation(__Com);

            // Bone names come from the row indexed by BodyShape itself, unlike
            // LoadNpcTemplateData, which indexes by BodyShape * 5 plus the weapon type.
            CSVTable PlayerShape_Table = CSVTableBundle.Load("player_shape");
            string HatBone = PlayerShape_Table[BodyShape]["hat"];
            string WeaponBone = PlayerShape_Table[BodyShape]["weaponname"];
            string HandBone = PlayerShape_Table[BodyShape]["hand"];

            Transform Child;
            Transform[] Children = ChildTransforms;
            // Single pass over the child transforms. Each child fills at most one slot (hence the
            // continue), and a slot is filled only while it is still null, so the first matching
            // child wins.
            for (int Index = 0; Index < Children.Length; ++Index)
            {
                Child = Children[Index];
                if (_ModelTopHolderTarget == null)
                {
                    if (Child.name == HandBone)
                    {
                        _ModelTopHolderTarget = Child;
                        continue;
                    }
                }
                if (weaponBones[ConstantTable.GetInt(39090)] == null)
                {
                    if (Child.name == HatBone)
                    {
                        weaponBones[ConstantTable.GetInt(39094)] = Child;
                        continue;
                    }
                }
                if (weaponBones[ConstantTable.GetInt(39098)] == null)
                {
                    if (Child.name == WeaponBone)
                    {
                        weaponBones[ConstantTable.GetInt(39102)] = Child;
                        continue;
                    }
                }
                // Stop early once the hand bone is found and both the weapon and hat bones are
                // either found or left blank in the table, so a blank column does not force a full
                // scan.
                if (_ModelTopHolderTarget != null)
                {
                    if (WeaponBone.Length <= 0 || (weaponBones[ConstantTable.GetInt(39106)] != null))
                    {
                        if (HatBone.Length <= 0 || (weaponBones[ConstantTable.GetInt(39110)] != null))
                        {
                            break;
                        }
                    }
                }
            }

            // Restrict navigation to the level's walkable navmesh areas, then move this object to
            // the layer given by the constant table.
            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(GameBase.NavMeshManager.NavMeshMaskType.Walkable);
            EngineUtil.ChangeLayer(gameObject, ConstantTable.GetInt(39122));
        }

        protected override void SpawnStartingWeapon()
        {
            // A WeaponUniqueID of 0 skips the starting weapon; the same id is also the npc_shape
            // row key in LoadNpcTemplateData.
            if (WeaponUniqueID > 0)
            {
                GameBase.Weapon Weapon = GameLevel.Instantiate<GameBase.Weapon>(this, transform.position, transform.rotation, true, null);
                Weapon.Instigator = this;
                // The template is generated with count 1 and CID, and it is assigned before
                // LoadConfig runs.
                Weapon.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon>((int)WeaponUniqueID, 1, ItemOwnerType.Item, CID);
                Weapon.LoadConfig();

                Weapon.IsShowBulletTrail = true;

                ChangeWeapon(Weapon, true, false);

                // When AnimEvents is absent, no weapon info is sent to the animation events.
                if (AnimEvents != null)
                {
                    AnimEvents.SetWeaponInfo((int)WeaponUniqueID, 0);
                }
            }
        }

        protected override void LoadNpcTemplateData()
        {
            CSVTable AnimTable = CSVTableBundle.Load("npc_shape");
            CSVTable PlayerShapeTable = CSVTableBundle.Load("player_shape");
            // Each body shape owns five consecutive player_shape rows, offset by the weapon's type
            // from npc_shape; for example, BodyShape 2 with type 3 gives row 2 * 5 + 3 = 13.
            int PlayerId = BodyShape * 5 + CastUtil.ParseInt(AnimTable[(int)WeaponUniqueID]["type"]);
            AnimRes = PlayerShapeTable[PlayerId]["res"];
            BreathAnim = PlayerShapeTable[PlayerId]["breathname"];
            MoveAnim = PlayerShapeTable[PlayerId]["movename"];
            ReloadAnim = PlayerShapeTable[PlayerId]["ReloadAnimName"];
            ShootAnim = PlayerShapeTable[PlayerId]["ShootAnimName"];

            // Team is assigned after the base call, so ECampIndex.Player is the value left on the
            // pawn when this returns.
            base.LoadNpcTemplateData();

            Team = ECampIndex.Player;
        }

        protected override void CollectPreloadPaths(List<string> __InitializeBundleList)
        {
            // Copy the resource names into the base paths before the base collects them; AnimRes
            // stays null until LoadNpcTemplateData has run.
            MeshPath = MeshRes;
            AnimPath = AnimRes;

            base.CollectPreloadPaths(__InitializeBundleList);
        }

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);

            // After the base fire, queue a fire behaviour on the brain, aimed along the pawn's
            // current forward.
            playerEntity.Brain.AddBehaviour(BehaviorEventFactory.CreateFire(Transform.forward, null));
        }
        
        public override Vector3 GetViewDirection(Vector3 punchAngle)
        {
            // Aim follows the first third-person weapon mesh when it exists; otherwise the base
            // direction from the punch angle is used.
            if (weapon != null)
            {
                GameBase.Weapon Weapon = weapon as GameBase.Weapon;
                if (Weapon.ThirdViewWeapon != null)
                {
                    GameObject WeaponObj = Weapon.ThirdViewWeapon.MeshObjs[0];
                    if (WeaponObj != null)
                    {
                        return WeaponObj.transform.forward;
                    }
                }
            }
            return base.GetViewDirection(punchAngle);
        }

        public void LateUpdate()
        {
            base.LateUpdate();
            // LateUpdate runs after the animation has posed the skeleton, so this correction is
            // reapplied each frame. The hand bone is multiplied by the inverse of a fixed (-90,
            // 180) offset whose roll tracks MoveParam.Pitch; for example, a pitch of 10 undoes
            // Euler(-90, 180, 10).
            var RotateOffset = Quaternion.Euler(-90.0f, 180.0f, MoveParam.Pitch);

            if (_ModelTopHolderTarget != null)
            {
                _ModelTopHolderTarget.rotation = _ModelTopHolderTarget.rotation * Quaternion.Inverse(RotateOffset);
            }

            if (weapon != null)
            {
                // Ammo is reset to the same amounts every frame, so the weapon is refilled before
                // each frame ends.
                weapon.SetAmmoAmount(1000, 30);
            }

            if (PlayerEntity != null)
            {
                // Stat26 is forced on every frame rather than set once.
                PlayerEntity.Status.Set(StatId.Stat26, true);
            }
        }

        public override Vector3 HeadNamePosition
        {
            // The name tag sits 2.08 units above the pivot, higher than the 1.8 used by the NPC
            // pawns.
            get { return transform.position + new Vector3(0f, 2.08f, 0f); }
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            // Runs after the base tuning, so these constant-table values replace whatever the base
            // set for these nine fields.
            playerEntity.Brain.Tuning.Param1 = ConstantTable.GetFloat(39206);
            playerEntity.Brain.Tuning.Param2 = ConstantTable.GetFloat(39210);
            playerEntity.Brain.Tuning.Param3 = ConstantTable.GetFloat(39214);
            playerEntity.Brain.Tuning.Param4 = ConstantTable.GetFloat(39218);
            playerEntity.Brain.Tuning.Param5 = ConstantTable.GetFloat(39222);
            playerEntity.Brain.Tuning.Param6 = ConstantTable.GetFloat(39226);
            playerEntity.Brain.Tuning.Param7 = ConstantTable.GetFloat(39230);
            playerEntity.Brain.ExtraParam1 = ConstantTable.GetFloat(39234);
            playerEntity.Brain.ExtraParam2 = ConstantTable.GetFloat(39238);

        }
    }
}
