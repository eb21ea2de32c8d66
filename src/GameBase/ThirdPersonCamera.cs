using UnityEngine;
using System.Collections;
using Gameplay;


namespace GameBase
{
	/// <summary>
	/// Controllers for new camera for scene view : ThirdPersonCamera
	/// </summary>
	public class ThirdPersonCamera : MonoBehaviour, ObNPMemberBase
	{
		const float groundTestZOffset = 0.1f;
		const float damping = 0.1f;
		const float deltaDistance = 0.5f;
		
		PawnBase target;
		PawnBase attacker;
		public Camera camera;
		LayerMask camera_view;			// What the camera can view
		LayerMask collisionLayer;   	// The top level of terrain/walls
		
		/// <summary>
		/// Offset below the camera from which the ground check ray starts.
		/// </summary>
		public float groundedCheckOffset;
		
		/// <summary>
		/// Speed of camera direction rotation.
		/// </summary>	
		public float rotationUpdateSpeed;
		
		/// <summary>
		/// Speed of camera direction rotation in upright/down way.
		/// </summary>	
		public float lookUpSpeed;
		
		/// <summary>
		/// Speed of camera focusing distance update when zooming in/out.
		/// </summary>	
		public float distanceUpdateSpeed;
		
		/// <summary>
		/// Speed of camera position update when zooming in/out/rotation.
		/// </summary>	
		public float followUpdateSpeed;
		
		/// <summary>
		/// The maximum angle from perpendicular approaching to character facing direction.
		/// </summary>	
		public float maxForwardAngle;         // Max angle from forward the camera can go	
		
		/// <summary>
		/// Minimum distance from character possible in zooming operation.
		/// </summary>	
		public float minDistance;
		
		/// <summary>
		///  Maximum distance from character possible in zooming operation.
		/// </summary>	
		public float maxDistance;
		
		/// <summary>
		/// Speed of camera distance(length between camera and character) update.
		/// </summary>	
		public float zoomSpeed;

        public bool showGizmos;

		public bool requireLock;

		public bool controlLock;

		float zoomingDistance;

		float collisionDistance;

		bool isGrounded;

        Vector3 originCameraPosition;

        Vector3 lastLookAtPosition;

        Quaternion lastEulerRotation;

		float maxForwardVectorMagnitude_tresholdOnly;

		object[] attackerViewData;

		Coroutine attackerViewRoutine;

		
		////// Default constructor, get default values from the constant table //////
		public ThirdPersonCamera() {
			// Unity can replace the public fields set here with serialized values after
			// construction.
			camera_view = unchecked((LayerMask)ConstantTable.GetInt(72135));
			collisionLayer = unchecked((LayerMask)ConstantTable.GetInt(72139));

			groundedCheckOffset = ConstantTable.GetFloat(72143);
			rotationUpdateSpeed = ConstantTable.GetFloat(72147);
			lookUpSpeed = ConstantTable.GetFloat(72151);
			distanceUpdateSpeed = ConstantTable.GetFloat(72155);
			followUpdateSpeed = ConstantTable.GetFloat(72159);
			maxForwardAngle = ConstantTable.GetFloat(72163);
			minDistance = ConstantTable.GetFloat(72167);
			maxDistance = ConstantTable.GetFloat(72171);
			zoomSpeed = ConstantTable.GetFloat(72175);
			showGizmos = ConstantTable.GetInt(72179) != 0;
			requireLock = ConstantTable.GetInt(72183) != 0; 
			controlLock = ConstantTable.GetInt(72187) != 0; 

			zoomingDistance = ConstantTable.GetFloat(72191);
			collisionDistance = ConstantTable.GetFloat(72195);
			maxForwardVectorMagnitude_tresholdOnly = ConstantTable.GetFloat(72199);
		}


        /// <summary>
        /// Gets or sets the camera's attacker.
        /// </summary>
        /// <value>the attacking character that this camera temporarily looks at.</value>
        public PawnBase Attacker
        {
			get { return attacker; }
			set
            {
				// Null and the current target are ignored, so assigning null never ends the
				// attacker view early; only AttackerViewFinish clears it.
				if(value != null)
                {
					if(value != target)
                    {
						object[] previousData = null;
						if(attacker != null && attackerViewRoutine != null)
                        {
							StopCoroutine(attackerViewRoutine);
							previousData = attackerViewData;
						}
						attacker = value;

						// determine this screen's camera
						if(camera == null)
                        {
							DetermineCameraNewly();
						}

						// The eye point is captured once, so the camera keeps orbiting this fixed
						// spot while the attacker moves.
						lastLookAtPosition = attacker.GetEyePosition();

						camera.transform.LookAt(attacker.transform.position);
						
		                // The zoom and max distance must be copied here, before the next lines
		                // overwrite them; the coroutine restores from this copy.
		                object[] oldData = new object[ConstantTable.GetInt(72019)];            // setting for after indirect player view Operation
                        oldData[ConstantTable.GetInt(72023)] = zoomingDistance;         // zooming distance
                        oldData[ConstantTable.GetInt(72027)] = maxDistance;             // max zooming distance

                        if(previousData != null)
                            oldData = previousData;
                        attackerViewData = oldData;
                        attackerViewRoutine = StartCoroutine(AttackerViewFinish(oldData));

						// Both maxDistance and zoomingDistance take the attacker distance so the
						// clamp in FixedUpdate keeps it. The camera then backs off to the
						// target-to-attacker gap plus a margin. For example, a 6-unit gap with a
						// 2-unit margin gives 8 on all three distances.
						maxDistance = zoomingDistance = collisionDistance = Vector3.Distance(target.Position, attacker.Position) + ConstantTable.GetFloat(72031);		// indirect player view setting
					}
				}
			}
		}

		
		/// <summary>
		/// The function called after character view ( setting Attacker to null ) to restore main client's camera view state
		/// </summary>
		IEnumerator AttackerViewFinish(object[] oldData)         // called by {self}.Attacker setter
		{
			// After the table delay the attacker is dropped and the saved distances return; the
			// camera rotation is not restored.
			yield return new WaitForSeconds(ConstantTable.GetFloat(236375));
			attacker = null;

			// collisionDistance is reset as well, so the first frame after restoring does not
			// still place the camera at the attacker distance.
			collisionDistance = zoomingDistance = (float)oldData[ConstantTable.GetInt(236383)];
			maxDistance = (float)oldData[ConstantTable.GetInt(236387)];
		}



        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>the target character that this camera sees</value>
        public PawnBase Target
        {
			get { return target; }
			set
            {
				if(target != value)
                {
					target = value;
					if(target == null)
						return;

					Transform colliderContainer = target.transform;
					// This walks up to the nearest transform carrying a Collider and stops at the
					// root.
					while(colliderContainer.GetComponent<Collider>() == null && colliderContainer.parent != null) {
						colliderContainer = colliderContainer.parent;
            		}

            		// With no collider anywhere up the chain, a fixed-size box at the target
            		// position stands in for its bounds.
            		Bounds targetBounds = colliderContainer.GetComponent<Collider>() != null ? 
            			colliderContainer.GetComponent<Collider>().bounds : new Bounds(target.transform.position, new Vector3(ConstantTable.GetFloat(72035), ConstantTable.GetFloat(72039), ConstantTable.GetFloat(72043)));
            		// The larger horizontal half-extent is scaled, so a body with extents x 0.3
            		// and z 0.5 uses 0.5 times the factor.
            		maxForwardVectorMagnitude_tresholdOnly = Mathf.Max(targetBounds.extents.x, targetBounds.extents.z) * ConstantTable.GetFloat(72047);

					if(camera != null)
                    {							
						if(attacker == null)
                        {
							// The camera only snaps behind a new target when no attacker is being
							// framed.
							camera.transform.position = TargetLookDirectionPosition() - camera.transform.forward * collisionDistance;
						}
                    }
				}
			}
		}

		void InitializeCamera()
		{
			DetermineCameraNewly();
		}

		void DetermineCameraNewly()             // called by Start and the Attacker setter
		{
			// An assigned camera is kept; otherwise Camera.main is used, and camera stays null
			// when there is none.
			if(camera == null)
            {
				if(Camera.main != null)
                {
					camera = Camera.main;
				}
            }
		}


		//////////////////////// When Awaking : Camera setting ////////////////////////
		public void Start() 
		{
			DetermineCameraNewly();

            if(target == null)
            {
                Debug.LogError(StringTable.GetString(46070));
				// The enabled state after this error comes from the table.
				this.enabled = ConstantTable.GetInt(72051) != 0;
				
                return;
            }
			
            if(camera == null)
            {
				Debug.LogError(StringTable.GetString(46165));
				this.enabled = ConstantTable.GetInt(72055) != 0;

				return;
			}

			// Not used attacker
			if(attacker == null)
            {
				// Set initial camera position
				camera.transform.forward = Vector3.forward;
				// Order matters: face world forward, sit at the eye, pitch around the eye, then
				// back off along the new forward.
				camera.transform.position = TargetLookDirectionPosition();
				camera.transform.RotateAround(TargetLookDirectionPosition(), camera.transform.right, ConstantTable.GetFloat(72059));							// get [high angle of point of view]

				camera.transform.position = TargetLookDirectionPosition() - camera.transform.forward * collisionDistance;
			}
		}
		//////////////////////////////////////////////////////////////////////////////


		float maxForwardVectorMagnitude {	// get max magnitude of forward vector from player to view point was set
			get
			{
				// By the law of sines a side equals zoomingDistance / sin(A) * sin(C). The result
				// never exceeds the bounds-based threshold.
				float fovTreshold = (zoomingDistance / Mathf.Sin(ConstantTable.GetFloat(72063) - ((camera.fieldOfView / ConstantTable.GetFloat(72067)))) ) * Mathf.Sin(camera.fieldOfView / ConstantTable.GetFloat(72071));
					// Law of sines								 sinA										sinB															         sinC
				return Mathf.Min(maxForwardVectorMagnitude_tresholdOnly,
					fovTreshold
				);
			}
		}
		
		Vector3 ForwardVectorRemovedY {		// return forward vector that removed y value to line up with a plane
			get
			{
				Vector2 cameraForwardOnlyPlane = new Vector2(camera.transform.forward.x, camera.transform.forward.z);
				// This keeps the camera's horizontal length but points it along the target's
				// horizontal facing; the y part stays the camera's.
				cameraForwardOnlyPlane = new Vector2(target.transform.forward.x, target.transform.forward.z).normalized * cameraForwardOnlyPlane.magnitude;

				return new Vector3(cameraForwardOnlyPlane.x, camera.transform.forward.y, cameraForwardOnlyPlane.y);			// return foward without y affected
			}
		}
		

		/////////////// do calculation per frame ///////////////

		public void FixedUpdate() 
		{
			if(target == null)
				return;

			// The target's raycast flag is set before the casts and set again after them, so both
			// rays run in that state.
			target.IgnoreRaycast(ConstantTable.GetInt(72075) != 0);

			// The ground ray starts groundedCheckOffset below the camera along the target's up
			// axis and only tests collisionLayer.
			isGrounded = Physics.Raycast(camera.transform.position + target.transform.up * -groundedCheckOffset, 
				target.transform.up * ConstantTable.GetFloat(72079), ConstantTable.GetFloat(72083), collisionLayer);


			Vector3 raySource, rayDirection;

			raySource = TargetLookDirectionPosition();
			// This must be camera minus source, pointing from the eye out to the camera.
			rayDirection = camera.transform.position - raySource;		// [important!] get ray direction from character to camera
			
			float maxForwardVectorMagnitude_NotAffectByArrivingDistance = maxForwardVectorMagnitude;

			// The distance is clamped before it serves as the ray length.
			zoomingDistance = Mathf.Clamp(zoomingDistance, minDistance, maxDistance);				// camera distance

			RaycastHit hit;
			if(Physics.Raycast(raySource, rayDirection, out hit, zoomingDistance, camera_view)) {
				// Hits on a pawn or its children don't pull the camera in; only other geometry
				// does.
				if(EngineUtil.GetComponentInParent<PawnBase>(hit.collider.transform) == null)
                {
					// The camera stops short of the hit by the forward margin, never beyond the
					// zoom distance, and below the table minimum a fixed floor is used.
					collisionDistance = Mathf.Min((hit.point - raySource).magnitude - maxForwardVectorMagnitude_NotAffectByArrivingDistance, zoomingDistance);

					if(collisionDistance < ConstantTable.GetFloat(72087)) {
						collisionDistance = ConstantTable.GetFloat(72091);
					}
				}
				else
                {
					collisionDistance = zoomingDistance;
				}
			}
			else {
				collisionDistance = zoomingDistance;
			}

			target.IgnoreRaycast(ConstantTable.GetInt(72095) != 0);
		}
		//////////////////////////////////////////////////////////

		
		/////////////////////////////////////// update per frame ///////////////////////////////////////

		/// <summary>
		/// Per frame while this view is on (PlayerController): turns the camera by the input, then
		/// moves it to its distance.
		/// </summary>
		public void UpdateCamera()
		{
			if(target == null)
				return;

			UpdateRotation();
			UpdateCameraPosition();
		}

		void UpdateRotation() 
		{
			// Calculate yaw
			float horizontalAxis = Input.GetAxis(StringTable.GetString(46295)) * rotationUpdateSpeed * TimeSource.GetDeltaTime(ConstantTable.GetInt(72111) != 0);
			camera.transform.RotateAround(TargetLookDirectionPosition(), Vector3.up, horizontalAxis);
			
			// Calculate pitch
			float verticalAxis = Input.GetAxis(StringTable.GetString(46310)) * ConstantTable.GetFloat(72115) * lookUpSpeed * TimeSource.GetDeltaTime(ConstantTable.GetInt(72119) != 0);
			
			// This is measured before the pitch rotation below and picks the direction of the
			// correction.
			bool cameraLookDuring = Vector3.Angle(camera.transform.forward, target.transform.up * ConstantTable.GetFloat(72123))				// [Meaning] : the angle between the cameraLookUp vector(when perpendicular) vector and camera direction side
							> Vector3.Angle(camera.transform.forward, target.transform.up);																			// the angle between player up vector and camera direction side
			camera.transform.RotateAround(TargetLookDirectionPosition(), camera.transform.right, verticalAxis);
				
			float characterLookDistance = Vector3.Angle(target.transform.forward, ForwardVectorRemovedY);
			
			if(characterLookDistance > maxForwardAngle) {				
				// The camera is rotated back by the excess angle; with maxForwardAngle 80 and a
				// look angle of 95 it turns 15 degrees.
				camera.transform.RotateAround(TargetLookDirectionPosition(), camera.transform.right, cameraLookDuring ? characterLookDistance - maxForwardAngle : maxForwardAngle - characterLookDistance);
			}
		}
		// Zooming
		void UpdateCameraPosition() 
		{
			Vector3 toPosition = TargetLookDirectionPosition() - camera.transform.forward * collisionDistance;
			// Normal view snaps to the target position, while attacker view eases toward it at
			// distanceUpdateSpeed per second.
			if(attacker == null)
            {
				camera.transform.position = toPosition;
			}
			else
            {
				camera.transform.position = Vector3.Lerp(camera.transform.position, toPosition, TimeSource.GetDeltaTime(ConstantTable.GetInt(72127) != 0) * distanceUpdateSpeed);
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		
		
		/////////////////////////////////////////// Gizmos //////////////////////////////////////////

		Vector3 TargetLookDirectionPosition() {    // [Assume target is not null] as property must
			if(attacker != null)
				return lastLookAtPosition;
			else
				return target.GetEyePosition();
		}
		
		
		
		void OnGizmosInternal()
		{
			if(!showGizmos || target == null || camera == null)
				return;

			Gizmos.color = Color.green;						// Default z axis
			Gizmos.DrawLine(TargetLookDirectionPosition(), TargetLookDirectionPosition() + target.transform.forward);

			Gizmos.color = isGrounded ? Color.blue : Color.red;
			Gizmos.DrawLine(camera.transform.position + target.transform.up * -groundedCheckOffset, camera.transform.position + target.transform.up * -(groundedCheckOffset + ConstantTable.GetFloat(72131)));

			Gizmos.color = Color.green;										// foward that can affect to camera
			Gizmos.DrawLine(camera.transform.position, camera.transform.position + camera.transform.forward);
			
			Gizmos.color = Color.blue;										// forwardMagnitude
			Gizmos.DrawLine(camera.transform.position, camera.transform.position + ForwardVectorRemovedY);
		}
		//////////////////////////////////////////////////////////////////////////////////////////

		public void SaveCurrentParams() {
			// Only position and rotation are stored; the distances are not, and nothing happens
			// without a camera.
			if(camera != null) {
				originCameraPosition = camera.transform.position;
				lastEulerRotation = camera.transform.rotation;
			}
		}

		public void RestoreLastParams() {
			if(camera != null) {
				camera.transform.position = originCameraPosition;
				camera.transform.rotation = lastEulerRotation;
			}
		}
	}
}
