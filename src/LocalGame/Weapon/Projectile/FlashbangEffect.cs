/*
 * Blinds the local player when a flashbang detonates. OnDetonate works out hold and fade times
 * from the player's distance and facing. It then creates a FlashbangRender object, which draws a
 * white full-screen overlay after the other cameras render. The overlay holds at full intensity
 * for constantTime, fades out over time, and then removes its object.
 */
using UnityEngine;
using LocalGame.Weapon.Projectile;
using GameBase;

namespace LocalGame.Weapon.Projectile
{
	sealed class FlashbangRender : MonoBehaviour
	{
		public float intensity;
		public float time;
		public float constantTime;

		private static Material mat;
		private float timeLeft;
		
		public void Start()
		{
			// A camera that culls every layer and clears nothing draws nothing itself; it exists
			// so OnPostRender runs, and depth 10 orders it after lower-depth cameras.
			Camera cam = gameObject.AddComponent<Camera>();
			cam.depth = 10;
			cam.cullingMask = 0;
			cam.clearFlags = CameraClearFlags.Nothing;
			if (mat == null)
				mat = new Material(LocalGame.Resource.ResourceCache.instance.flashOverlayShader);
		}

		public void OnPostRender()
		{
			timeLeft += Time.deltaTime;
			// timeLeft counts elapsed time upward; once hold plus fade has passed, the object is
			// destroyed one second later.
			if (timeLeft > time + constantTime)
				Destroy(gameObject, 1);
			else
			{
				mat.SetPass(0);
				byte alpha;
				// Example: intensity 1, constantTime 2 and time 4 give a lerp factor of 0.5 at
				// timeLeft 4, so alpha is 127.
				if (timeLeft < constantTime)
					alpha = (byte)(intensity * 255);
				else
					alpha = (byte)(Mathf.Lerp(intensity, 0, (timeLeft - constantTime) / time) * 255);
				mat.color = new Color32(255, 255, 255, alpha);
				
				GL.PushMatrix();				
				GL.LoadOrtho();
				GL.Begin(GL.QUADS);
				GL.Vertex3(0, 0, 0);
				GL.Vertex3(1, 0, 0);
				GL.Vertex3(1, 1, 0);
				GL.Vertex3(0, 1, 0);
				GL.End();
				GL.PopMatrix();
			}
		}
	}

	public class Flashbang : Grenade
	{
		float duration;
		float durationDistanceModifier;
		float intensityDistanceModifier;
		float farthestAffectableDistance;
		float narrowThresholdSquared;

		public Flashbang()
		{
			duration = 16;
			durationDistanceModifier = 6;
			intensityDistanceModifier = 0.01f;
			farthestAffectableDistance = 20;
			narrowThresholdSquared = 15;
			needsVisibility = true;
		}

		protected override void OnDetonate(Vector3 explodePos)
		{
			Pawn playerPawn = PlayerController.TheController.MyPawn as Pawn;

			// Vector from the pawn to the blast; beyond farthestAffectableDistance nothing is
			// shown.
			Vector3 toPawn = explodePos - playerPawn.Position;
			if (toPawn.magnitude > farthestAffectableDistance)
				return;

			GameObject render = new GameObject();
			render.name = "FlashbangRender";
			FlashbangRender flashRender = render.AddComponent<FlashbangRender>();		

			float facingDot = Vector3.Dot(playerPawn.transform.forward, toPawn.normalized);
			// A dot below -0.5 means the blast is mostly behind the pawn. Example at distance 10,
			// facing it: hold 16*(1-0.1)=14.4 s and fade 6*0.9=5.4 s; at distance 10 behind, with
			// a dot of -0.8: no hold and a fade of 5.4/4=1.35 s.
			if (facingDot < -0.5 || toPawn.magnitude > narrowThresholdSquared)
				flashRender.constantTime = 0;
			else
				flashRender.constantTime = duration * (1 - toPawn.magnitude * intensityDistanceModifier);

			flashRender.intensity = 1;
			flashRender.time = durationDistanceModifier * (1 - toPawn.magnitude * intensityDistanceModifier);
			if (facingDot < 0)
				flashRender.time /= 4;

		}

		protected override void OnActivated()
		{
			base.OnActivated();
			PlaySound(SoundType.SOUND_EXPLODE);
		}
	}
}
