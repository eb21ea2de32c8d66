/*
 * A network actor that can take damage, holding a camp, an invincibility flag and a dead flag.
 * Both serialization hooks run the base reader first and then ReadData, so these fields follow
 * whatever NetActor reads, in the order camp byte, immunity flag, dead flag. SetDead and SetAlive
 * change the dead flag locally and then call OnDead or OnAlive, which are empty here.
 */
using UnityEngine;
using NetGame.Damage;
using ShareCode.AC;

namespace NetGame
{
	public class NetAttackable : NetActor
	{
		#region NetData
		private bool isImmuneAllDamage;//是否免受任何伤害
		private bool _isDead;//角色是否已经死亡
		private bool isDeadShowModel;
		private Camp _camp;
		public Camp Camp
		{
			get
			{
				return _camp;
			}
			protected set
			{
				_camp=value;
			}
		}

		public bool IsInvincible
		{
			get
			{
				return isImmuneAllDamage;
			}
		}

		private void ReadData(Util.RPCStreamParser serializer,  SerializeState state)
		{
			byte camp;
			serializer.Out(out camp);
			// The camp is sent as a single byte and cast to Camp.
			Camp = (Camp)camp;
			serializer.Out(out isImmuneAllDamage).Out(out _isDead);
		}

		public override void OnSerializeOwner(Util.RPCStreamParser serializer, SerializeState state)
		{
			base.OnSerializeOwner(serializer, state);
			ReadData(serializer, state);
		}

		public override void OnSerializeProxy(Util.RPCStreamParser serializer, SerializeState state)
		{
			base.OnSerializeProxy(serializer, state);
			ReadData(serializer, state);
		}

		#endregion

		#region Team

		/* 是否是队友 */
		public virtual bool IsTeammate(NetAttackable target)
		{
			if (target == null)
				return false;
			// Teammates are actors with equal camps, so an actor counts as its own teammate.
			return this.Camp == target.Camp;
		}

		#endregion

		#region 伤害
		/* 是否已经死亡 */
		public virtual bool IsDead()
		{
			return _isDead;
		}

		public bool IsDeadShowModel()
		{
			return isDeadShowModel;
		}

		public void SetDead(bool isDeadShowModel)
		{
			_isDead = true;
			this.isDeadShowModel=isDeadShowModel;
			OnDead();
		}

		public void SetAlive()
		{
			_isDead = false;
			OnAlive();
		}

		public virtual void OnDead()
		{
			
		}

		public virtual void OnAlive()
		{
			
		}

		public virtual void TakeDamage(DamageInfo param)
		{
		}

		#endregion

		public override void Tick()
		{
			base.Tick();
		}
	}
}
