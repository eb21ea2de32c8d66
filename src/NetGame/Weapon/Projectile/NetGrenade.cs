/*
 * Drives a thrown grenade on the client. The server's static data tells it whether the local
 * player threw it, and while it flies the thrower's client sends its position to the server at a
 * throttled rate. The explode RPC leads to ExplodeAt, which may run the damage pass, then hides
 * the grenade and spawns impact and ground-dust effects. Damage reaches every live, non-teammate
 * pawn of TargetType inside the weapon range that has an unblocked line to the blast. It falls off
 * quadratically with distance, and each hit is both sent to the server and applied locally.
 */
namespace NetGame.Weapon.Projectile
{
    using NetGame.Damage;
    using NetGame.Player;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Util;
    public class NetGrenade : NetThrowableObj
    {
        #region private define
        /// <summary>
        /// Set in RespondStaticData; it gates the position uploads in LogicMoveNotify so only the
        /// thrower's client sends them.
        /// </summary>
        protected bool IsLocalOwner = false;
        /// <summary>
        /// Collision radius of the move controller, used to push the dust projector out from the
        /// grenade centre; stays 0 when there is no controller.
        /// </summary>
        private float m_Radius;
        /// <summary>
        /// Pawns must match this type, checked with EngineUtil.IsA, to take explosion damage;
        /// subclasses can narrow it.
        /// </summary>
        protected Type TargetType = typeof(NetPawnBase);
        #endregion
        /// <summary>
        /// Real time of the last position upload, which drives the 0.2 second throttle.
        /// </summary>
        private float last_rock = 0.2f;
        /// <summary>
        /// Position last sent to the server, so a grenade that has not moved sends nothing.
        /// </summary>
        private Vector3 last_pos = Vector3.zero;
        public NetGrenade()
        {
        }
        protected override void LoadModelPathFromTable()
        {
            base.LoadModelPathFromTable();
            if (MoveController != null)
            {
                m_Radius = MoveController.radius;
            }
        }
        public override void RespondStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
        {
            uint ActorID;
            // The actor id is read before the base call, so it must come first in the stream; the
            // base handler then reads the rest from the same parser.
            parser.Out(out ActorID);
            NetPlayerCmd pCmd = NetShortcut.GetPlayerCmd();
            if (pCmd != null)
            {
                // With no local player command the flag keeps its previous value.
                IsLocalOwner = pCmd.Cid == ActorID;
            }
            base.RespondStaticData(index, parser, isOwnerReq);
        }
        protected override void LogicFlyingSound()
        {
            PlayTeamSound((SoundType)EngineUtil.SOUND_PROJECTILE_FLYING);
            var tex_grenade_flying = EffectDatabase.GetWeaponEffect(PropertyStatic.WeaponBaseId.ItemTypeId, EffectType.ET_GrenadeFlyHit, TextureType.Default);
            var tex_grenade_dust = EffectDatabase.GetWeaponEffect(PropertyStatic.WeaponBaseId.ItemTypeId, EffectType.ET_GrenadeDust, TextureType.Default);
            // The effect is parented to the grenade so it follows it in flight, half a unit above
            // its origin.
            GameObject hiv_1 = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effects/weapon/p9_hive/hiv1")) as GameObject;
            hiv_1.transform.parent = this.transform;
            hiv_1.transform.localPosition = new Vector3(0, 0.5f, 0);
        }
        protected override void LogicMoveNotify(float elapse)
        {
            float now_time = EngineUtil.GetSystemRealTime();
            base.LogicMoveNotify(elapse);
            if (IsLocalOwner)
            {
                // With last_rock at 10.0, a tick at 10.15 is skipped and one at 10.25 sends; the
                // first clause lets any value below 0.2 pass at once.
                if (last_rock < 0.2f || now_time > last_rock + 0.2f)
                {
                    last_rock = now_time;
                    if (last_pos != transform.position)
                    {
                        last_pos = transform.position;
                        CallServer((ushort)Net_WeaponFun.AC_RightBulletCS, Position);
                    }
                }
            }
        }
        protected virtual void ExplodeAt(Vector3 position, bool isCalcDamage)
        {
            if (isCalcDamage)
            {
                ApplyExplosionDamage(position);
            }
            // The grenade is only hidden here, not destroyed.
            if (gameObject != null)
            {
                EngineUtil.ShowObj(gameObject, false);
            }
            var tex_grenade_flying = EffectDatabase.GetWeaponEffect(PropertyStatic.WeaponBaseId.ItemTypeId, EffectType.ET_GrenadeFlyHit, TextureType.Default);
            if (EffectDatabase.ValidBox(tex_grenade_flying))
            {
                GameObject head = tex_grenade_flying.Prefab;
                if (head != null)
                {
                    // The impact effect spawns at the grenade's current transform rather than at
                    // the position argument, and AutoDestroyEffectObj handles its cleanup.
                    GameObject curr = Instantiate(head, transform.position, Quaternion.identity);
                    EngineUtil.AutoDestroyEffectObj(curr);
                }
            }
            var tex_grenade_dust = EffectDatabase.GetWeaponEffect(PropertyStatic.WeaponBaseId.ItemTypeId, EffectType.ET_GrenadeDust, TextureType.Default);
            if (EffectDatabase.ValidBox(tex_grenade_dust))
            {
                GameObject head = tex_grenade_dust.Prefab;
                if (head != null)
                {
                    // Only dust prefabs that carry a Projector are spawned, since the code aims
                    // them along their forward axis like a projector.
                    if (head.GetComponent<Projector>() != null)
                    {
                        GameObject tex = UnityEngine.Object.Instantiate(head);
                        if (LastControllerHit != null)
                        {
                            // Aims into the surface the controller last hit.
                            tex.transform.forward = -LastControllerHit.normal;
                        }
                        else
                        {//地面
                            tex.transform.forward = -transform.up;
                        }
                        // Offsets the projector by m_Radius along its forward; on flat ground with
                        // radius 0.1 it ends up 0.1 below the grenade centre.
                        tex.transform.position = transform.position + tex.transform.forward * m_Radius;
                        EngineUtil.AutoDestroyEffectObj(tex);
                    }
                }
            }
        }
        private bool CheckCharacterHited(Vector3 position, NetPawnBase one)
        {
            // Three test points relative to the pawn's position: mid-body, top of body and feet; a
            // clear line to any one of them counts as a hit.
            List<Vector3> PlayerHeads = new List<Vector3>();
            PlayerHeads.Add(new Vector3(0, one.BodyHeight / 2, 0));
            PlayerHeads.Add(new Vector3(0, one.BodyHeight, 0));
            PlayerHeads.Add(new Vector3(0, 0, 0));
            foreach (var more in PlayerHeads)
            {
                bool hasTexture = false;
                Vector3 from = position;
                Vector3 to = one.Position + more;
                Vector3 delta = to - from;
                Vector3 direction = delta.normalized;
                float distance = delta.magnitude;
                List<Collider> root_collider = new List<Collider>();
                // Casts repeatedly along the same segment, disabling each pawn hitbox it meets so
                // the next cast passes through, until a non-hitbox collider blocks the line or
                // nothing more is hit.
                while (true)
                {
                    RaycastHit hitResult;
                    if (Physics.Raycast(from, direction, out hitResult, distance, (int)EngineUtil.LAYER_WEAPON_PROJECTILE_HIT))
                    {
                        bool IsNetPlayer = hitResult.collider.GetComponent<HitBoxFlag>() != null;
                        if (IsNetPlayer)
                        {
                            hitResult.collider.enabled = false;
                            root_collider.Add(hitResult.collider);
                        }
                        else
                        {
                            hasTexture = true;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Every disabled hitbox is re-enabled before the next point or the return;
                // otherwise later casts and other physics would miss those pawns.
                foreach (var one_collider in root_collider)
                {
                    one_collider.enabled = true;
                }
                root_collider.Clear();
                if (hasTexture == false)
                {
                    return true;
                }
            }
            return false;
        }
        protected void ApplyExplosionDamage(Vector3 position)
        {
            // One bullet id is shared by all hits of this explosion.
            long BulletID = BulletGUID.GenerateBulletGUID();
            NetPlayerPawnBase Instigatorone = GetOwnerPawn();
            var hited_results = new Dictionary<NetPawnBase, float>();
            foreach (NetPawnBase it in GameLevel.GetNetActors<NetPawnBase>())
            {
                if (it == null)
                {
                    continue;
                }
                if (!EngineUtil.IsA(it.GetType(), TargetType))
                {
                    continue;
                }
                if (it.IsTeammate(Instigatorone) == true)
                {
                    continue;
                }
                var distance = it.GetDistanceTo(position);
                // Range is an exclusive limit, so a pawn exactly at Range is skipped.
                if (distance < PropertyStatic.Range)
                {
                    if (it.IsDead() == false)
                    {
                        var keyhited = CheckCharacterHited(position, it);
                        if (keyhited)
                        {
                            hited_results.Add(it, distance);
                        }
                    }
                }
            }
            foreach (var oneelur in hited_results)
            {
                NetPawnBase one = oneelur.Key;
                float distance = oneelur.Value;
                float delta = distance / PropertyStatic.Range;
                // Quadratic falloff: with Range 10 and distance 5, delta is 0.5 and scale 0.75, so
                // Damage 100 deals 75; at the centre scale is 1.
                float scale = (1 - UnityEngine.Mathf.Pow(delta, 2));
                float res_damage = PropertyStatic.Damage * scale;
                var dmginfo = NetGame.Damage.DamageInfo.Pop();
                dmginfo.SetParam(position,
                    oneelur.Key.Position - position,
                    res_damage,
                    DamageSponsorType.Player,
                    Instigatorone,
                    null,
                    PropertyStatic.WeaponBaseId.ItemTypeId,
                    HitBoxPos.None,
                        0,
                    BulletID,
                    PropertyStatic.CriticalHitRate);
                // The same info is reported to the server and then applied locally before it goes
                // back to the pool, so dmginfo must not be used after PushBack.
                SendFireDamage(one, dmginfo);
                one.TakeDamage(dmginfo);
                dmginfo.PushBack();
            }
        }
        public void SendFireDamage(NetAttackable suffer, DamageInfo dmgInfo)
        {
            if (suffer != null)
            {
                // A missing attacker or weapon is sent as actor id 0.
                uint AttackerID = dmgInfo.Attacker != null ? dmgInfo.Attacker.ActorId : 0;
                uint WeaponID = dmgInfo.Weapon != null ? dmgInfo.Weapon.ActorId : 0;

                CallServer((ushort)Net_CommonFun.RPC_TakeDamageFromClient,
                    suffer.ActorId, dmgInfo.HitPos, dmgInfo.TraceDir,
                    dmgInfo.Damage, (sbyte)dmgInfo.SponsorType, AttackerID, WeaponID,
                    dmgInfo.WeaponTypeId, (byte)dmgInfo.HitboxPos, dmgInfo.PenetrateCount,
                    dmgInfo.BulletId, dmgInfo.WeapCriticalHitRate);
            }
        }
        public void RPC_AC_Explode(Vector3 location, bool isCalcDamage)
        {
            // Network entry point for the explosion; isCalcDamage decides whether this client runs
            // the damage pass.
            ExplodeAt(location, isCalcDamage);
        }
    }
}
