/*
 * Local player-command actor that owns input and camera wiring and tracks which pawn is controlled
 * and which is observed. Initialize registers the static instance and builds the input responder,
 * a controller component and the HUD. Destroy cleans the responder and clears the instance. The
 * owner stream supplies a state byte and two actor references, and Tick reads input against the
 * observed pawn.
 */
using GameBase;
using Gameplay;
using NetGame.PlayerControl;
using ShareCode.AC;
using UnityEngine;
using Util;

namespace NetGame.Player
{
	public class NetPlayerCmd : NetActor
	{
		private static NetPlayerCmd Self;

		public InputResponder mInputResponser;

		protected NetGame.PlayerControl.Controller playerController;

		private uint cid;

		private PlayerCmdState state;

		private NetPlayerPawnBase controlledTarget;

		private NetPlayerPawnBase observedTarget;

		private bool isBehindView;

		private bool isEnableMove;

		private bool isEnableView;

		public static NetPlayerCmd Instance
		{
			get
			{
				return NetPlayerCmd.Self;
			}
		}

		public uint Cid
		{
			get
			{
				return this.cid;
			}
			protected set
			{
				this.cid = value;
			}
		}

		public PlayerCmdState State
		{
			get
			{
				return this.state;
			}
			protected set
			{
				this.state = value;
			}
		}

		public NetPlayerPawnBase ControlledTarget
		{
			get
			{
				return this.controlledTarget;
			}
			protected set
			{
				this.controlledTarget = value;
			}
		}

		public NetPlayerPawnBase ObservedTarget
		{
			get
			{
				return this.observedTarget;
			}
			protected set
			{
				this.observedTarget = value;
			}
		}

		public bool IsBehindView
		{
			get
			{
				return this.isBehindView;
			}
			protected set
			{
				this.isBehindView = value;
			}
		}

		public bool IsEnableMove
		{
			get
			{
				return this.isEnableMove;
			}
			protected set
			{
				this.isEnableMove = value;
			}
		}

		public bool IsEnableView
		{
			get
			{
				return this.isEnableView;
			}
			protected set
			{
				this.isEnableView = value;
			}
		}

		public NetPlayerCmd()
		{
			// A table flag decides movement replication at construction.
			this.IsReplicateMovement = (ConstantTable.GetInt(93068) != 0);
		}

		public NetGame.PlayerControl.Controller Controller
		{
			get
			{
				return this.playerController;
			}
		}

		public override void Initialize()
		{
			base.Initialize();
			NetPlayerCmd.Self = this;
			// Order matters: the responder is set up first, then the controller gets the GetPlayer
			// callback, then the responder receives the controller. Both callbacks resolve
			// ObservedTarget at the moment they are called.
			this.mInputResponser = new InputResponder(new InputResponder.GetPlayerTransfrom(this.GetPlayerTransform));
			this.mInputResponser.AttachTo();
			this.mInputResponser.SaveAgent();
			this.mInputResponser.Appoint();
			this.mInputResponser.EnableCross(ConstantTable.GetInt(93036) != 0);
			this.playerController = base.gameObject.AddComponent<NetGame.PlayerControl.Controller>();
			this.playerController.Init(new GetPlayerFunc(this.GetPlayer));
			this.mInputResponser.AssignmentHandle(this.playerController);
			// NetHUD looks up this component on the same object in its Start, so it is added here.
			base.gameObject.AddComponent<NetHUD>();
			Cameras.ResetCameraPostion();
			Cameras.ResetCameraAnimationSpeed();
			ScoreFlashTool.Init();
			if (ClientDef.IsLAN)
			{
				base.gameObject.AddComponent<FPSStatistic>();
			}
		}

		public override void Destroy()
		{
			if (this.mInputResponser != null)
			{
				// The responder is cleaned and set to null, so a second Destroy skips it.
				this.mInputResponser.Clean();
				this.mInputResponser = null;
			}
			NetPlayerCmd.Self = null;
			base.Destroy();
		}

		public override void BeginTranserStaticData()
		{
			base.BeginRspData((uint)ConstantTable.GetInt(93040));
		}

		public override void RespondStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
		{
			base.RespondStaticData();
			uint cid;
			parser.Out(out cid);
			// Cid comes only from the static data response.
			this.Cid = cid;
		}

		public override void OnSerializeOwner(RPCStreamParser serializer, SerializeState state)
		{
			base.OnSerializeOwner(serializer, state);
			byte state2;
			// Field order is state byte, controlled actor, observed actor. It must match the
			// sender's order.
			serializer.Out(out state2);
			this.State = (PlayerCmdState)state2;
			base.ApplyNetChanged(serializer, new AassignNetActor(this.NotifyControlChange), state);
			base.ApplyNetChanged(serializer, new AassignNetActor(this.NotifyObserveChange), state);
		}

		protected void ToggleBehindView()
		{
			// The new flag is true exactly when the current one equals a table flag.
			// ObservedTarget must be non-null, because its view is refreshed.
			this.IsBehindView = (this.IsBehindView == (ConstantTable.GetInt(93052) != 0));
			this.ObservedTarget.RefreshView();
		}

		public override void Tick()
		{
			base.Tick();
			// The toggle checks for an observed target, like the block below it.
			if (this.ObservedTarget != null && UnityEngine.Input.GetKeyUp((KeyCode)ConstantTable.GetInt(93056)))
			{
				this.ToggleBehindView();
			}
			if (this.mInputResponser != null && this.ObservedTarget != null)
			{
				this.mInputResponser.UpdateCrossState(TimeSource.GetDeltaTime(ConstantTable.GetInt(93060) != 0));
				// Mouse sensitivity follows camera FOV as a fraction of a table value, clamped to
				// 0..1. Narrower views turn slower, and wider views never exceed the full value;
				// Camera.main must exist.
				float num = Mathf.Clamp01(Camera.main.fieldOfView / ConstantTable.GetFloat(93064));
				this.mInputResponser.GetController().Mouse.SensitivityModifier = num;
			}
		}

		private Transform GetPlayerTransform()
		{
			// Dereferences ObservedTarget, so one must be set when this is called.
			return this.ObservedTarget.Transform;
		}

		private NetPlayerPawnBase GetPlayer()
		{
			return this.ObservedTarget;
		}

		private void NotifyControlChange(NetActor owner)
		{
			// Actors that are not pawns become null through the cast.
			this.ControlledTarget = (owner as NetPlayerPawnBase);
		}

		private void NotifyObserveChange(NetActor owner)
		{
			this.ObservedTarget = (owner as NetPlayerPawnBase);
		}
	}
}
