/*
 * Defines an NPC on the neutral team that replaces itself when revived. Its own death handling is
 * empty. On revive it spawns a copy at its current position and rotation, passes that copy the
 * stored destination, and then destroys itself. ActivateActions stores the destination and turns
 * on the head HP bar, and RespawnNotify lets a listener receive each replacement. The hand bone is
 * read from the npc_shape row for AnimTableID and is corrected every frame after animation.
 */
using System.Collections;
using Gameplay;
using UnityEngine;

namespace GameAI
{
    public class AInpc : AIPawn
    {
        /// <summary>
        /// Hand bone from npc_shape; it stays null if no child matches, and LateUpdate then does
        /// nothing.
        /// </summary>
        private Transform _ModelTopHolderTransform;

        public static string prefabName = "AIAssistantPlayer";

        public delegate void OnRespawn(AInpc npc);
        private float _MoveDistance = 5.0f;
        public float StartMoveDistance
        {
            set { _MoveDistance = value; }
        }
        /// <summary>
        /// Invoked with the replacement NPC, before that NPC is activated and before this one is
        /// destroyed.
        /// </summary>
        public OnRespawn RespawnNotify;

        /// <summary>
        /// Off until ActivateActions runs; exposed read-only through ShowHpBar.
        /// </summary>
        private bool _ShowHeadHp;
        public bool ShowHpBar { get { return _ShowHeadHp; } }
        protected override ItemKind GetMoveMode()
        {
            return ItemKind.EPAWN_TYPE_NPC;
        }

        protected override void InitializeAnimation(Animation __Com)
        {
            base.InitializeAnimation(__Com);

            string HandBone = CSVTableBundle.Load("npc_shape")[AnimTableID]["hand"];

            Transform Child;
            Transform[] Children = ChildTransforms;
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
                if (weaponBones[ConstantTable.GetInt(39246)] == null)
                {
                    if (Child.name == "ArAttachPoint")
                    {
                        // One attach point fills two weapon bone slots with the same transform.
                        weaponBones[ConstantTable.GetInt(39250)] = weaponBones[ConstantTable.GetInt(39254)] = Child;
                        continue;
                    }
                }
                // Stop scanning once both the hand bone and the attach point have been found.
                if (_ModelTopHolderTransform != null)
                {
                    if (weaponBones[ConstantTable.GetInt(39258)] != null)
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
            // Team is assigned after the base call, so the pawn ends up neutral.
            Team = ECampIndex.Neutral;
        }

        /// <summary>
        /// Empty override, so the base death handling does not run for this pawn.
        /// </summary>
        protected override void OnDeath()
        { }

        protected override void OnRevive()
        {
            // Replacement runs in a coroutine so it can wait until the end of the frame first.
            StartCoroutine(_CreateNewNPC());
        }

        IEnumerator _CreateNewNPC()
        {
            yield return new WaitForEndOfFrame();

            NpcSpawnData SpawnEntry = SpawnData.Clone() as NpcSpawnData;
            // The cloned entry is given this pawn's current position and rotation, so the
            // replacement appears where this one stands.
            SpawnEntry.Pos = Position;
            SpawnEntry.Rot = Rotation;

            AInpc NewNpc = CreateBot(SpawnEntry, GameLevel) as AInpc;

            if (RespawnNotify != null)
            {
                RespawnNotify(NewNpc);
            }

            // The destination from this pawn's ActivateActions carries over; it is null if
            // ActivateActions never ran.
            NewNpc.ActivateActions(_Destination, true);

            // Destroyed last, after the replacement is created, notified and activated.
            Destroy();
        }

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);

            // After the base fire, queue a fire behaviour on the brain along the pawn's forward.
            playerEntity.Brain.AddBehaviour(BehaviorEventFactory.CreateFire(Transform.forward, null));
        }

        public void LateUpdate()
        {
            base.LateUpdate();
            // Same per-frame hand-bone correction as the assistant player: undo a (-90, 180)
            // offset whose roll follows MoveParam.Pitch.
            var RotateOffset = Quaternion.Euler(-90.0f, 180.0f, MoveParam.Pitch);
            if (_ModelTopHolderTransform != null)
            {
                _ModelTopHolderTransform.rotation = _ModelTopHolderTransform.rotation * Quaternion.Inverse(RotateOffset);
            }
        }

        private Transform _Destination;
        public void ActivateActions(Transform moveDest, bool isRespawn = false)
        {
            _ShowHeadHp = true;

            _Destination = moveDest;
        }

        public override Vector3 HeadNamePosition
        {
            // Name tag sits 1.8 units above the pivot.
            get { return transform.position + new Vector3(0f, 1.8f, 0f); }
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            // Only the seven tuning fields and ExtraParam1 are set here; ExtraParam2 is left as
            // the base tuning left it.
            playerEntity.Brain.Tuning.Param1 = ConstantTable.GetFloat(39298);
            playerEntity.Brain.Tuning.Param2 = ConstantTable.GetFloat(39302);
            playerEntity.Brain.Tuning.Param3 = ConstantTable.GetFloat(39306);
            playerEntity.Brain.Tuning.Param4 = ConstantTable.GetFloat(39310);
            playerEntity.Brain.Tuning.Param5 = ConstantTable.GetFloat(39314);
            playerEntity.Brain.Tuning.Param6 = ConstantTable.GetFloat(39318);
            playerEntity.Brain.Tuning.Param7 = ConstantTable.GetFloat(39322);
            playerEntity.Brain.ExtraParam1 = ConstantTable.GetFloat(39326);
        }
    }
}
