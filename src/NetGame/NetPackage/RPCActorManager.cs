/*
 * Holds the table that maps each network actor protocol value to the C# type built for that actor.
 * The static constructor fills it once, before the class is first used. Each protocol value is
 * read from the constant table and cast to RPCActorProtocol, so the keys are set by table data
 * rather than by code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Util;

namespace NetGame.NetPackage
{
	public class RPCActorManager
	{
		/// <summary>
		/// The field is public and mutable, so other code can add or replace entries after the
		/// static constructor has run.
		/// </summary>
		public static Dictionary<RPCActorProtocol, Type> ActorTypes;

		static RPCActorManager()
		{
			// Dictionary.Add throws on a duplicate key. If two table entries resolve to the same
			// protocol value, type initialization fails, and every later use of the class throws
			// TypeInitializationException.
			RPCActorManager.ActorTypes = new Dictionary<RPCActorProtocol, Type>();
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92780), typeof(NetGame.GamePlay.NetGamePlay));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92784), typeof(NetGame.Player.NetPlayerCmd));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92788), typeof(NetGame.Player.NetPlayerPawn));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92792), typeof(NetGame.Weapon.NetWeapon));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92796), typeof(NetGame.Weapon.NetWeaponShotgun));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92800), typeof(NetGame.Weapon.NetWeaponThrow));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92804), typeof(NetGame.Weapon.Projectile.NetGrenade));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92808), typeof(NetGame.GamePlay.TeamRevive.NetGamePlayTeamRevive));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92812), typeof(NetGame.Weapon.NetWeaponKnife));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92816), typeof(NetGame.Weapon.NetWeaponRPG));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92820), typeof(NetGame.Weapon.Projectile.NetRocketRPG));
			RPCActorManager.ActorTypes.Add((RPCActorProtocol)Gameplay.ConstantTable.GetInt(92824), typeof(NetGame.Weapon.Projectile.NetWeaponDrop));
		}
	}
}
