/*
 * Decodes a fixed set of RPC protocol ids and forwards their arguments to typed methods on weapon,
 * player, grenade and team actors. FastCall picks a handler by id. Each handler reads its
 * arguments from the parser in a fixed order, casts the actor to the type it expects, and calls
 * the matching RPC_AC_ method on it. If the cast fails, the call is dropped. Ids with no case make
 * FastCall return false, so the caller can handle them another way. TickTimer is a countdown that
 * runs a callback once when its time runs out under repeated Tick calls.
 */
using UnityEngine;
using Util;
using NetGame.GamePlay;
namespace NetGame
{
    public static class RPCAccelerater
    {
        /// <summary>
        /// Returns true for every id in the switch, even when the handler drops the call because
        /// the actor has the wrong type. It returns false only for ids without a case, and then the
        /// parser is left unread.
        /// </summary>
        public static bool FastCall(PRCFuncProtocol p, NetActor actor, RPCStreamParser parser)
        {
            switch (p)
            {
                // Weapon events come first: fire, ammo, reload, scope and refill, each sent to a
                // weapon actor.
                case PRCFuncProtocol.AC_ProxyStartFire:
                    {
                        RPC_AC_ProxyStartFire(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_ProxyStopFire:
                    {
                        RPC_AC_ProxyStopFire(actor, parser);
                        break;
                    }

                case PRCFuncProtocol.AC_SyncAmmoInClip:
                    {
                        RPC_AC_SyncAmmoInClip(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_StartReload:
                    {
                        RPC_AC_StartReload(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_ReloadFinish:
                    {
                        RPC_AC_ReloadFinish(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_ReloadFinishWithAmmonInClip:
                    {
                        RPC_AC_ReloadFinishWithAmmonInClip(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_ProxyChangeTelescope:
                    {
                        RPC_AC_ProxyChangeTelescope(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_StartRefillAmmo:
                    {
                        RPC_AC_StartRefillAmmo(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_StopRefillAmmo:
                    {
                        RPC_AC_StopRefillAmmo(actor, parser);
                        break;
                    }

                // Movement, damage, life-cycle, prop, explosion and round-result events follow,
                // for players, grenades or teams.
                case PRCFuncProtocol.AC_Move_Start:
                    {
                        RPC_AC_Move_Start(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_Move_Update:
                    {
                        RPC_AC_Move_Update(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_Move_Stop:
                    {
                        RPC_AC_Move_Stop(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_DisplayDamage:
                    {
                        RPC_AC_DisplayDamage(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_MainCharInjured:
                    {
                        RPC_AC_MainCharInjured(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_PlayerDead:
                    {
                        RPC_AC_PlayerDead(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_PlayerAlive:
                    {
                        RPC_AC_PlayerAlive(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_PlayerFirstBlood:
                    {
                        RPC_AC_PlayerFirstBlood(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_PlayerRevenge:
                    {
                        RPC_AC_PlayerRevenge(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_BeginDelayRespawn:
                    {
                        RPC_AC_BeginDelayRespawn(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_BeginInvincilbe:
                    {
                        RPC_AC_BeginInvincilbe(actor, parser);
                        break;
                    }

                case PRCFuncProtocol.AC_UsePropResult:
                    {
                        RPC_AC_UsePropResult(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_ResetPropBox:
                    {
                        RPC_AC_ResetPropBox(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_Explode:
                    {
                        RPC_AC_Explode(actor, parser);
                        break;
                    }
                case PRCFuncProtocol.AC_NotifyRoundResultTeam:
                    {
                        RPC_AC_NotifyRoundResultTeam(actor, parser);
                        break;
                    }
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Every handler that takes arguments reads them before the cast. The stream is therefore
        /// consumed even when the actor, here expected to be a NetWeaponBase, has another type.
        /// </summary>
        static void RPC_AC_ProxyStartFire(NetActor actor, RPCStreamParser parser)
        {
            int targetPower;
            parser.Out(out targetPower);
            Weapon.NetWeaponBase weapon = actor as Weapon.NetWeaponBase;
            if (weapon != null)
            {
                weapon.RPC_AC_ProxyStartFire(targetPower);
            }
        }

        /// <summary>
        /// The single int read here is passed on as the player argument. Like start-fire, it
        /// accepts any NetWeaponBase.
        /// </summary>
        static void RPC_AC_ProxyStopFire(NetActor actor, RPCStreamParser parser)
        {
            int player;
            parser.Out(out player);
            Weapon.NetWeaponBase weapon = actor as Weapon.NetWeaponBase;
            if (weapon != null)
            {
                weapon.RPC_AC_ProxyStopFire(player);
            }
        }

        /// <summary>
        /// Chained Out calls read in sequence, so ammoIndex must come before ammoNumber in the
        /// stream, just as the sender wrote them. This handler requires a Weapon.NetWeapon.
        /// </summary>
        static void RPC_AC_SyncAmmoInClip(NetActor actor, RPCStreamParser parser)
        {
            int ammoIndex;
            int ammoNumber;
            parser.Out(out ammoIndex).Out(out ammoNumber);
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_SyncAmmoInClip(ammoIndex, ammoNumber);
            }
        }

        /// <summary>
        /// Reads nothing from the parser; the id alone carries the event.
        /// </summary>
        static void RPC_AC_StartReload(NetActor actor, RPCStreamParser parser)
        {
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_StartReload();
            }
        }

        /// <summary>
        /// Like start reload, it takes no arguments, and only the cast decides whether the event is
        /// delivered.
        /// </summary>
        static void RPC_AC_ReloadFinish(NetActor actor, RPCStreamParser parser)
        {
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_ReloadFinish();
            }
        }

        /// <summary>
        /// Two ints in the same order as SyncAmmoInClip: index first, then number.
        /// </summary>
        static void RPC_AC_ReloadFinishWithAmmonInClip(NetActor actor, RPCStreamParser parser)
        {
            int ammoIndex;
            int ammoNumber;
            parser.Out(out ammoIndex).Out(out ammoNumber);
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_ReloadFinishWithAmmonInClip(ammoIndex, ammoNumber);
            }
        }

        /// <summary>
        /// The telescope index is one byte, so only values 0 to 255 can be carried.
        /// </summary>
        static void RPC_AC_ProxyChangeTelescope(NetActor actor, RPCStreamParser parser)
        {
            byte telescopeIndex;
            parser.Out(out telescopeIndex);
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_ProxyChangeTelescope(telescopeIndex);
            }
        }

        /// <summary>
        /// Reads the ammo index and then a count before delivering both to a NetWeapon.
        /// </summary>
        static void RPC_AC_StartRefillAmmo(NetActor actor, RPCStreamParser parser)
        {
            int ammoIndex;
            int ammoCount;
            parser.Out(out ammoIndex).Out(out ammoCount);
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_StartRefillAmmo(ammoIndex, ammoCount);
            }
        }

        /// <summary>
        /// Same layout as the refill start, but the second int is passed on as the ending ammo
        /// count.
        /// </summary>
        static void RPC_AC_StopRefillAmmo(NetActor actor, RPCStreamParser parser)
        {
            int ammoIndex;
            int endAmmoCount;
            parser.Out(out ammoIndex).Out(out endAmmoCount);
            Weapon.NetWeapon weapon = actor as Weapon.NetWeapon;
            if (weapon != null)
            {
                weapon.RPC_AC_StopRefillAmmo(ammoIndex, endAmmoCount);
            }
        }
        /// <summary>
        /// The layout is direction, velocity, then grounded flag. Unlike update and stop, it
        /// carries no timestamp.
        /// </summary>
        static void RPC_AC_Move_Start(NetActor actor, RPCStreamParser parser)
        {
            Vector3 moveDir;
            Vector3 velocity;
            bool grounded;
            parser.Out(out moveDir).Out(out velocity).Out(out grounded);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_Move_Start(moveDir, velocity, grounded);
            }
        }

        /// <summary>
        /// A float timestamp comes first, followed by the same three fields as move start.
        /// </summary>
        static void RPC_AC_Move_Update(NetActor actor, RPCStreamParser parser)
        {
            float timeStamp;
            Vector3 moveDir;
            Vector3 velocity;
            bool grounded;
            parser.Out(out timeStamp).Out(out moveDir).Out(out velocity).Out(out grounded);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_Move_Update(timeStamp, moveDir, velocity, grounded);
            }
        }

        /// <summary>
        /// Carries only timestamp and velocity, with no direction or grounded flag.
        /// </summary>
        static void RPC_AC_Move_Stop(NetActor actor, RPCStreamParser parser)
        {
            float timeStamp;
            Vector3 velocity;
            parser.Out(out timeStamp).Out(out velocity);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_Move_Stop(timeStamp, velocity);
            }
        }

        /// <summary>
        /// Four fields in order: position, a damage-type byte, an int damage value and a critical
        /// flag.
        /// </summary>
        static void RPC_AC_DisplayDamage(NetActor actor, RPCStreamParser parser)
        {
            Vector3 pos;
            byte damageType;
            int damageValue;
            bool critical;
            parser.Out(out pos).Out(out damageType).Out(out damageValue).Out(out critical);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_DisplayDamage(pos, damageType, damageValue, critical);
            }
        }

        /// <summary>
        /// The injurer is identified by an unsigned 32-bit id.
        /// </summary>
        static void RPC_AC_MainCharInjured(NetActor actor, RPCStreamParser parser)
        {
            uint injurerID;
            parser.Out(out injurerID);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_MainCharInjured(injurerID);
            }
        }

        /// <summary>
        /// Starts with the same uint injurer id as the injured event, then a relation byte, a
        /// position and the last hit value.
        /// </summary>
        static void RPC_AC_PlayerDead(NetActor actor, RPCStreamParser parser)
        {
            uint injurerID;
            byte relType;
            Vector3 position;
            int lastHitValue;
            parser.Out(out injurerID).Out(out relType).Out(out position).Out(out lastHitValue);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_PlayerDead(injurerID, relType, position, lastHitValue);
            }
        }

        /// <summary>
        /// A single int camp value, passed on unchanged.
        /// </summary>
        static void RPC_AC_PlayerAlive(NetActor actor, RPCStreamParser parser)
        {
            int camp;
            parser.Out(out camp);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_PlayerAlive(camp);
            }
        }

        /// <summary>
        /// Takes no arguments. Like revenge below, it is delivered only to player pawns.
        /// </summary>
        static void RPC_AC_PlayerFirstBlood(NetActor actor, RPCStreamParser parser)
        {
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_PlayerFirstBlood();
            }
        }

        static void RPC_AC_PlayerRevenge(NetActor actor, RPCStreamParser parser)
        {
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_PlayerRevenge();
            }
        }

        /// <summary>
        /// The float time is passed on unchanged; no units are converted here.
        /// </summary>
        static void RPC_AC_BeginDelayRespawn(NetActor actor, RPCStreamParser parser)
        {
            float time;
            parser.Out(out time);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_BeginDelayRespawn(time);
            }
        }

        /// <summary>
        /// Same single-float layout as delayed respawn.
        /// </summary>
        static void RPC_AC_BeginInvincilbe(NetActor actor, RPCStreamParser parser)
        {
            float time;
            parser.Out(out time);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_BeginInvincilbe(time);
            }
        }


        /// <summary>
        /// A result byte followed by two bool flags, read in that order.
        /// </summary>
        static void RPC_AC_UsePropResult(NetActor actor, RPCStreamParser parser)
        {
            byte result;
            bool damp;
            bool returnLine;
            parser.Out(out result).Out(out damp).Out(out returnLine);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_UsePropResult(result, damp, returnLine);
            }
        }


        /// <summary>
        /// The longest layout: nine values in the pattern int, int, float, repeated three times.
        /// One misordered read would shift every later field.
        /// </summary>
        static void RPC_AC_ResetPropBox(NetActor actor, RPCStreamParser parser)
        {
            int propID;
            int hp;
            float time;
            int holdID;
            int armor;
            float value0;
            int neuron;
            int power;
            float value1;
            parser.Out(out propID).Out(out hp).Out(out time).Out(out holdID).Out(out armor).Out(out value0).Out(out neuron).Out(out power).Out(out value1);
            Player.NetPlayerPawnBase player = actor as Player.NetPlayerPawnBase;
            if (player != null)
            {
                player.RPC_AC_ResetPropBox(propID, hp, time, holdID, armor, value0, neuron, power, value1);
            }
        }


        /// <summary>
        /// Goes to a grenade actor rather than a player, carrying the explosion position and
        /// whether to play the sound.
        /// </summary>
        static void RPC_AC_Explode(NetActor actor, RPCStreamParser parser)
        {
            Vector3 pos;
            bool playSound;

            parser.Out(out pos).Out(out playSound);
            Weapon.Projectile.NetGrenade grenade = actor as Weapon.Projectile.NetGrenade;
            if (grenade != null)
            {
                grenade.RPC_AC_Explode(pos, playSound);
            }
        }
        /// <summary>
        /// One int forwarded to a NetGamePlayTeam actor, with no other fields.
        /// </summary>
        static void RPC_AC_NotifyRoundResultTeam(NetActor actor, RPCStreamParser parser)
        {
            int ProtoTypeRankRule;
            parser.Out(out ProtoTypeRankRule);
            NetGame.GamePlay.NetGamePlayTeam nt = actor as NetGame.GamePlay.NetGamePlayTeam;
            if (nt != null)
            {
                nt.RPC_AC_NotifyRoundResultTeam(ProtoTypeRankRule);
            }
        }


    }

    /// <summary>
    /// A one-shot countdown driven by its owner's Tick calls. Begin arms it and Break disarms it.
    /// The callback fires once, when the remaining time drops to zero or below.
    /// </summary>
    public class TickTimer
    {
        public delegate void FinishCallback();
        /// <summary>
        /// Callback for the current countdown; null once it has fired or the timer was broken.
        /// </summary>
        FinishCallback mCallback;
        /// <summary>
        /// Remaining time in the same units as the Tick argument. When idle it sits at zero, where
        /// further Ticks find no callback to fire.
        /// </summary>
        float mTimer = 0;
        /// <summary>
        /// Replaces any countdown already running. Begin(0, cb) fires on the next Tick, but a
        /// negative time never fires, because Tick skips values below zero.
        /// </summary>
        public void Begin(float time, FinishCallback call)
        {
            mTimer = time;
            mCallback = call;
        }

        /// <summary>
        /// Leaves the timer at zero with no callback, so later Ticks do nothing.
        /// </summary>
        public void Break()
        {
            mTimer = 0;
            mCallback = null;
        }


        public void Tick(float deltaTime)
        {
            // For example, Begin(1.0) followed by ticks of 0.4 leaves 0.6, then 0.2, then -0.2, so
            // it fires on the third tick.
            if (mTimer >= 0)
            {
                mTimer -= deltaTime;
                if (mTimer <= 0)
                {
                    // The callback is taken and cleared, and the timer reset, before it runs. The
                    // callback can therefore call Begin to re-arm, and nothing afterward
                    // overwrites that.
                    FinishCallback call = mCallback;
                    mCallback = null;
                    mTimer = 0;
                    if (call != null)
                    {
                        call();
                    }
                }
            }

        }
    }



}
