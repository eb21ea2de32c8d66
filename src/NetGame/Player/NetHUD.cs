/*
 * Draws aim overlay textures for the local player with immediate-mode GUI, as a component that
 * NetPlayerCmd adds to its own object. Awake registers the static instance and OnDestroy clears
 * it. Start caches the player command on the same object, the crosshair panel, three textures and
 * a material. OnGUI runs a chain of early exits before drawing the enemy-hit cross and the
 * tracking cross, both sized from screen height.
 */
using Gameplay;
using ShareCode.AC;
using System;
using UISystem;
using UnityEngine;

namespace NetGame.Player
{
	public class NetHUD : MonoBehaviour, ObNPMemberBase
	{
		private static NetHUD Self;

		private NetPlayerCmd manager;

		private CrosshairPanel bhvr;

		private Texture redCross;

		private Texture whiteCross;

		private Texture whiteCrossFriend;

		private Texture crossToUse;

		private Material colorMaterial;

		private bool work;

		public static NetHUD Instance
		{
			get
			{
				return NetHUD.Self;
			}
		}

		public void Awake()
		{
			NetHUD.Self = this;
			this.Working = (ConstantTable.GetInt(92980) != 0);
		}

		public void OnDestroy()
		{
			NetHUD.Self = null;
			// A Material created at runtime is not released with the component, so it is destroyed
			// here.
			if (this.colorMaterial != null)
			{
				UnityEngine.Object.DestroyImmediate(this.colorMaterial);
				this.colorMaterial = null;
			}
		}

		public bool Working
		{
			get
			{
				return this.work;
			}
			set
			{
				this.work = value;
			}
		}

		public Material VertexColorMaterial
		{
			get
			{
				return this.colorMaterial;
			}
		}

		public void Start()
		{
			// Looked up on the same GameObject. If it is absent, OnGUI returns before drawing.
			this.manager = base.gameObject.GetComponent<NetPlayerCmd>();
			this.bhvr = BehaviourLocator<CrosshairPanel, CrosshairBhvr>.GetInstance();
			this.bhvr.IsNetMode = (ConstantTable.GetInt(92984) != 0);
			this.redCross = (Resources.Load(StringTable.GetString(45131)) as Texture);
			this.whiteCross = (Resources.Load(StringTable.GetString(45176)) as Texture);
			this.whiteCrossFriend = (Resources.Load(StringTable.GetString(45227)) as Texture);
			this.crossToUse = this.whiteCrossFriend;
			this.colorMaterial = new Material(StringTable.GetString(66466));
		}

		public void OnGUI()
		{
			if (!this.Working)
			{
				return;
			}
			if (UIManager.FocusInUI())
			{
				return;
			}
			if (BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive)
			{
				return;
			}
			if (this.manager == null)
			{
				return;
			}
			// The crosshair style follows the observed pawn's weapon, even when State stops the
			// drawing below.
			if (this.manager.ObservedTarget != null && this.manager.ObservedTarget.Weapon != null)
			{
				if (this.manager.ObservedTarget.Weapon.IsHideCrossHair)
				{
					this.bhvr.ShowNothingCrossHair();
				}
				else
				{
					this.bhvr.ShowThreeTypeCrossHair();
				}
			}
			// Only the default command state reaches the drawing code.
			if (this.manager.State != default(PlayerCmdState))
			{
				return;
			}
			if (AimState.LastTraceData.bHitEnemy)
			{
				Vector3 vector = AimState.LastTraceData.crossPositionScreen;
				// Screen positions count y from the bottom while GUI rects count from the top, so
				// y is flipped.
				vector.y = Screen.height - vector.y;
				// Both crosses scale with screen height to keep their size across resolutions. The
				// red cross size is a table fraction of the white one.
				float num = Screen.height * ConstantTable.GetFloat(92988);
				float num2 = num * ConstantTable.GetFloat(92992);
				GUI.DrawTexture(new Rect(vector.x - num / ConstantTable.GetFloat(92996), vector.y - num / ConstantTable.GetFloat(93000), num, num), this.whiteCross);
				Vector3 vector2 = AimState.LastTraceData.aimPositionScreen - AimState.LastTraceData.crossPositionScreen;
				// The aim offset is clamped to a length tied to the cross size, which keeps the
				// red mark near the white cross. Its y is subtracted because the base point was
				// already flipped.
				if (vector2.magnitude > num / ConstantTable.GetFloat(93004))
				{
					vector2 = vector2.normalized * num / ConstantTable.GetFloat(93008);
				}
				Vector2 vector3;
				vector3.x = vector.x + vector2.x;
				vector3.y = vector.y - vector2.y;
				GUI.DrawTexture(new Rect(vector3.x - num2 / ConstantTable.GetFloat(93012), vector3.y - num2 / ConstantTable.GetFloat(93016), num2, num2), this.redCross);
			}
			// Tracking is drawn only when the crosshair state is set, working and tracking at the
			// same time.
			if (CrosshairState.Instance.IsSet && CrosshairState.Instance.IsWork && CrosshairState.Instance.IsTracking)
			{
				Vector2 tracePosition = CrosshairState.Instance.tracePosition;
				tracePosition.y = Screen.height - tracePosition.y;
				Texture texture;
				float num3;
				if (CrosshairState.Instance.HitEnemy)
				{
					texture = this.crossToUse;
					num3 = Screen.height * ConstantTable.GetFloat(93020);
				}
				else
				{
					texture = this.whiteCrossFriend;
					num3 = Screen.height * ConstantTable.GetFloat(93024);
				}
				GUI.DrawTexture(new Rect(tracePosition.x - num3 / ConstantTable.GetFloat(93028), tracePosition.y - num3 / ConstantTable.GetFloat(93032), num3, num3), texture);
			}
		}

		public static void OnAgentHit()
		{
			// Static entry so hit code can notify the HUD without holding a reference. It does
			// nothing when no HUD exists.
			if (NetHUD.Instance != null)
			{
				NetHUD.Instance.bhvr.OnHit();
			}
		}
	}
}
