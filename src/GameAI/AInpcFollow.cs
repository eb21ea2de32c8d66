/*
 * Defines a follower NPC on the player team that dissolves on death and otherwise uses the base
 * death handling. It finds its hand bone and a shared attach point from the npc_shape row for
 * AnimTableID. It corrects the hand bone's rotation every frame after animation and queues a brain
 * fire behaviour each time it fires. Nine brain tuning values are overridden from the constant
 * table.
 */
using Gameplay;
using UnityEngine;

namespace GameAI
{
    public class AInpcFollow : AIPawn
    {
        /// <summary>
        /// Hand bone from npc_shape; while it is null, LateUpdate skips the correction.
        /// </summary>
        private Transform _ModelTopHolderTransform;

        public static string prefabName = "AIAssistantPlayer";

        protected override bool ShouldDissolveOnDeath()
        {
            return true;
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.EPAWN_TYPE_NPC_FOLLOW;
        }

        protected override void InitializeAnimation(Animation __Com)
        {
            base.InitializeAnimation(__Com);

            string HandBone = CSVTableBundle.Load("npc_shape")[AnimTableID]["hand"];

            Transform Child;
            Transform[] Children = ChildTransforms;
            // One pass: each child fills at most one slot, and only the first match for each slot
            // is kept.
            for (int Index = 0; Index < Children.Length; ++Index)
            {
                Child = Children[Index];
                if (_ModelTopHolderTransform == null)
                {
                    if (Child.name == HandBone)
                    {
                        _ModelTopHolderTransform = Child;
                        continue;
                    }
                }
                if (weaponBones[ConstantTable.GetInt(39342)] == null)
                {
                    if (Child.name == "ArAttachPoint")
                    {
                        // The attach point is stored in two weapon bone slots at once.
                        weaponBones[ConstantTable.GetInt(39346)] = weaponBones[ConstantTable.GetInt(39350)] = Child;
                        continue;
                    }
                }
                // Stop early when both the hand bone and the attach point are known.
                if (_ModelTopHolderTransform != null)
                {
                    if (weaponBones[ConstantTable.GetInt(39354)] != null)
                    {
                        break;
                    }
                }
            }

            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(GameBase.NavMeshManager.NavMeshMaskType.Walkable);
        }

        protected override void LoadNpcTemplateData()
        {
            base.LoadNpcTemplateData();
            // Set after the base call, so the follower always ends up on the player team.
            Team = ECampIndex.Player;
        }

        protected override void OnDeath()
        {
            base.OnDeath();
        }

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);

            // Adds a brain fire behaviour along the pawn's forward after the base fire.
            playerEntity.Brain.AddBehaviour(BehaviorEventFactory.CreateFire(Transform.forward, null));
        }

        public void LateUpdate()
        {
            base.LateUpdate();
            // Reapplied each frame because animation overwrites the hand bone's pose before
            // LateUpdate.
            var RotateOffset = Quaternion.Euler(-90.0f, 180.0f, MoveParam.Pitch);
            if (_ModelTopHolderTransform != null)
            {
                _ModelTopHolderTransform.rotation = _ModelTopHolderTransform.rotation * Quaternion.Inverse(RotateOffset);
            }
        }

        public override Vector3 HeadNamePosition
        {
            // Name tag height is 1.8 units above the pivot.
            get { return transform.position + new Vector3(0f, 1.8f, 0f); }
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            // Runs after the base tuning, so these nine constant-table values take precedence.
            playerEntity.Brain.Tuning.Param1 = ConstantTable.GetFloat(39390);
            playerEntity.Brain.Tuning.Param2 = ConstantTable.GetFloat(39394);
            playerEntity.Brain.Tuning.Param3 = ConstantTable.GetFloat(39398);
            playerEntity.Brain.Tuning.Param4 = ConstantTable.GetFloat(39402);
            playerEntity.Brain.Tuning.Param5 = ConstantTable.GetFloat(39406);
            playerEntity.Brain.Tuning.Param6 = ConstantTable.GetFloat(39410);
            playerEntity.Brain.Tuning.Param7 = ConstantTable.GetFloat(39414);
            playerEntity.Brain.ExtraParam1 = ConstantTable.GetFloat(39418);
            playerEntity.Brain.ExtraParam2 = ConstantTable.GetFloat(39422);
        }
    }
}
