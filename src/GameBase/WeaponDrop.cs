/*
 * Turns a weapon that a pawn lets go of into a physical drop. GenerateDrop spawns the drop actor
 * above the pawn, gives it a forward speed and calls SetConfig, which queues the appearance asset
 * for download. When the download finishes, OnAllDownloadFinish instantiates the mesh, attaches
 * parts to named child transforms, applies scale and rotation from the appearance table, adds a
 * trigger box collider, runs the OnDropReady hook and plays the fall sound. Movement comes from
 * Projectile.Update, and the ShouldBounce override damps each contact and removes the
 * CharacterController once a move no longer changes the position.
 */
using ResKit;
using System;
using UnityEngine;
using LocalGame.Weapon.Projectile;


namespace GameBase
{
    public class WeaponDrop : Projectile
    {
        /// <summary>
        /// Length of downloadFiles. SetConfig fills index 0 at most, and OnAllDownloadFinish reads
        /// the entries by mesh-part index.
        /// </summary>
        const int downloadFilesCount = 9;
        private bool MeshDownloaded = false;

        protected AudioSource audioSource;
        protected ItemWeapon itemWeapon = new ItemWeapon();

        /// <summary>
        /// ShouldBounce reverses the velocity component along the contact normal and scales it by
        /// this ratio; friction scales the component along the surface.
        /// </summary>
        private float reboundRatio = 0.4f;
        private float friction = 0.6f;

        private string[] downloadFiles = new string[downloadFilesCount];

        public WeaponDrop()
        {
            // Projectile.Initialize also assigns gravityAcceleration, so once Initialize has run
            // the value is (0, -300, 0) unless something sets it later.
            this.gravityAcceleration = new Vector3(0, -9.8f * 60, 0);
        }
        public ItemWeapon ItemWeapon
        {
            get { return itemWeapon; }
            set { itemWeapon = value; }
        }

        public static WeaponDrop GenerateDrop(Weapon weapon)
        {
            // WMD weapons produce no drop, so callers must handle a null result.
            if (weapon.IsWMD)
            {
                return null;
            }
            // The drop class is resolved at run time from the weapon's DropType name and spawned
            // at the weapon's transform, then moved below.
            WeaponDrop weaponDrop = weapon.GameLevel.CreateActor(Type.GetType(weapon.DropType), weapon.Instigator, weapon.transform.position, weapon.transform.rotation) as WeaponDrop;
            weaponDrop.itemWeapon = weapon.ItemWeapon;
            weaponDrop.transform.forward = weapon.Instigator.Transform.forward;

            weaponDrop.transform.position = weapon.Instigator.Position + new Vector3(0, 1.5f, 0); // default is getting drop from 1.5m above.
            // The speed is set before the 30-degree tilt below, and Velocity stores its own copy
            // of the vector, so the tilt changes only which way the drop faces, not where it
            // flies.
            float v = weapon.Instigator.Dead ? 5.0f : 13.0f; // up to 5m/s or 13m/s
            weaponDrop.Velocity = weaponDrop.transform.forward * v;
            weaponDrop.transform.eulerAngles = new Vector3(30, weaponDrop.transform.eulerAngles.y, 0);  // Force it flying slightly upper side.
            // Must follow the itemWeapon assignment, because SetConfig reads its AppearanceId.
            weaponDrop.SetConfig();

            return weaponDrop;
        }
        /// <summary>
        /// Returns null here; because it is virtual, a derived drop can return a weapon for the
        /// pawn.
        /// </summary>
        virtual public Weapon GenerateWeapon(PlayerPawnBase pawn)
        {
            return null; 
        }
        override protected bool ShouldBounce(ControllerColliderHit hit, float len, float realMoveTime)
        {
            if(velocity.x != 0 || velocity.z != 0)
            {
                Vector3 normVelAlongNormal = Vector3.Dot(velocity, hit.normal) * hit.normal;
                // Example: velocity (6,-10,0) on floor normal (0,1,0) has normal part (0,-10,0),
                // so the result is (0,4,0) + (3.6,0,0) = (3.6,4,0).
                velocity = -normVelAlongNormal * reboundRatio + (velocity - normVelAlongNormal) * friction;
                float unitTime = realMoveTime;
                Vector3 velocityBeforeMove = velocity;
                // This multiplies velocity by 1 - 100 * realMoveTime. A time of 0.005 halves it,
                // and any time above 0.01 flips its sign; with the 0.3-second step from
                // Projectile.Update the factor is -29, so the check below clears x and z.
                velocity -= 10 * velocity * unitTime * 10;
                // A reversed direction, or a speed under about 5.48 (squared speed 30), ends
                // horizontal motion; y is kept.
                if (Vector3.Dot(velocity, velocityBeforeMove) < 0 || velocity.sqrMagnitude < 30)
                {
                    velocity.x = 0;
                    velocity.z = 0;
                }
            }
            Vector3 oldPosition = transform.position;
            // The velocity vector itself is the displacement passed to Move here.
            controller.Move(velocity);

            // A move that did not shift the drop means it is resting. Removing the controller
            // makes Projectile.Update skip all further movement, and returning true skips the
            // gravity step.
            if (transform.position == oldPosition)
            {
                velocity = Vector3.zero;
                Destroy(controller);
                controller = null;
                return true;
            }

            return false;
        }
        public void SetConfig()
        {
            CSVTable appearCSV = CSVTableBundle.Load(Strings.WEAPON_APPEARANCE_PATH);

            for (int i = 0; i < downloadFiles.Length; i++)
            {
                downloadFiles[i] = null;
            }
            // Without a positive appearance id, every entry stays null.
            if (itemWeapon.AppearanceId > 0)
            {
                downloadFiles[0] = appearCSV[itemWeapon.AppearanceId][Strings.THROW_OBJECT];
            }
            // OnAllDownloadFinish is the completion callback, so the mesh and the collider exist
            // only after it runs.
            ObjCache.StartDownload(downloadFiles, OnAllDownloadFinish, null, ObjCache.CacheType.NoneCleanOut, ABContainer.GetABPathType(ResGroup.Head));
        }

        public override void Initialize()
        {
            base.Initialize();
            // The audio source must exist before OnAllDownloadFinish runs, because that method
            // plays the fall sound through it.
            audioSource = this.gameObject.AddComponent<AudioSource>();
            
            EngineUtil.ChangeLayer(gameObject, 0);
            controller.center = new Vector3(0, 5, 0);
        }

        /// <summary>
        /// Hook that runs after the mesh and the trigger collider are built and before the fall
        /// sound plays.
        /// </summary>
        virtual protected void OnDropReady()
        {
        }
        public void OnAllDownloadFinish()
        {
            // Unity's == reports a destroyed object as null, so a drop destroyed before the
            // download finished skips the rest.
            if (this == null) 
                return;
            string[] downloadPart = new string[(int)MeshAllPart.EMP_MESH_ALL_PART];
            CSVTable appearCSV = CSVTableBundle.Load(Strings.WEAPON_APPEARANCE_PATH);
            // The parse falls back to -1; any value of 0 or less leaves every downloadPart entry
            // null.
            int meshModifyId = CastUtil.ParseInt(appearCSV[itemWeapon.AppearanceId][Strings.WEAPON_MODIFY], -1);
            if (meshModifyId > 0)
            {
                CSVTable weaponMeshModifyCSV = CSVTableBundle.Load(Strings.WEAPON_MESH_MODIFY_PATH);
                // Each entry holds the name of the child transform under the root mesh that the
                // matching part is attached to.
                downloadPart[(int)MeshPart.EMP_MESH_LOADING]        = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_LOADING];
                downloadPart[(int)MeshPart.EMP_MESH_RELOADING]      = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_RELOADING];
                downloadPart[(int)MeshPart.EMP_MESH_SHELL_MESH]     = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_SHELL];
                downloadPart[(int)MeshPart.EMP_MESH_CLIP_MESH]      = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_CLIP];
                downloadPart[(int)MeshPart.EMP_MESH_KNIFE_MESH]     = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_KNIFE];
                downloadPart[(int)MeshPart.EMP_MESH_SILENCE_MESH]   = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_SILENCE];
                downloadPart[(int)MeshPart.EMP_MESH_SCOPE_MESH]     = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_SCOPE];
                downloadPart[(int)MeshPart.EMP_MESH_MAGAZINE_MESH]  = weaponMeshModifyCSV[meshModifyId][Strings.WEAPON_MESH_MAGAZINE];
            }
            
            UnityEngine.GameObject[] originalMeshes = new UnityEngine.GameObject[(int)MeshAllPart.EMP_MESH_ALL_PART];
            for (int i = (int)MeshAllPart.EMP_MESH_ROOT; i < (int)MeshAllPart.EMP_MESH_ALL_PART; i++)
            {
                if (downloadFiles[i] != null)
                {
                    UnityEngine.Object obj = ObjCache.GetObj(downloadFiles[i]);
                    if (obj != null)
                    {
                        originalMeshes[i] = (UnityEngine.GameObject)Instantiate(obj);
                    }
                }
            }
            Vector3 scale = Vector3.one;
            if (originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT] != null)
            {
                // The root is reset to the origin, identity rotation and unit scale so that parts
                // are parented while it is in a neutral pose, before it is placed on the drop.
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.position = Vector3.zero;
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.rotation = Quaternion.identity;
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.localScale = Vector3.one;

                for (int i = (int)MeshAllPart.EMP_MESH_LOADING; i < (int)MeshAllPart.EMP_MESH_ALL_PART; i++)
                {
                    if (originalMeshes[i] == null)
                        continue;

                    // Finds the root child whose name equals downloadPart at this index and
                    // reparents the part onto it.
                    Transform unityTransform = EngineUtil.FindTransformByName(originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].GetComponentsInChildren<Transform>(), downloadPart[i]);
                    originalMeshes[i].transform.parent = unityTransform;
                }

                int appearId = this.ItemWeapon.AppearanceId;
                // Scale defaults to 1 and rotation to 0 for each axis the appearance table does
                // not parse.
                scale = new Vector3(CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_SCALE_X], 1.0f), CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_SCALE_Y], 1.0f), CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_SCALE_Z], 1.0f));
                Vector3 rotation = new Vector3(CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_ROTATION_X], 0), CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_ROTATION_Y], 0), CastUtil.ParseFloat(appearCSV[appearId][Strings.WEAPON_DROP_ROTATION_Z], 0));

                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.position = transform.position;
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.rotation = transform.rotation;
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.localScale = scale;
                // Unity keeps the world pose when a parent is assigned, so the scale set above
                // stays the world scale; position and rotation are then set again in local space.
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.parent = transform;
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.localPosition = new Vector3(0, 0, 0);
                originalMeshes[(int)MeshAllPart.EMP_MESH_ROOT].transform.localEulerAngles = rotation;
            }

            BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
            // Example: a table scale of (2,1,1) gives a box of (1.0,0.3,1.3); without a root mesh,
            // scale stays one.
            boxCollider.size = Vector3.Scale(new Vector3(0.5f, 0.3f, 1.3f), scale);
            boxCollider.center = new Vector3(0, 0, 0);
            boxCollider.isTrigger = true;

            OnDropReady();

            SoundDatabase.PlayWeaponSound(audioSource, itemWeapon.ItemTypeId, SoundType.ST_FALLDOWN, 0);
        }
    }
}
