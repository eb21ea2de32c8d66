using UnityEngine;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Base of a weapon's visible model (first- or third-person), on a holder object of its own.
    /// Init ties it to its weapon and starts loading the model (LoadAppearance, which by default
    /// calls LoadAttachmentResources); the clip names are filled in by the subclass, and the Play
    /// calls play them on the loaded rig (AnimComponent). SetVisible shows or hides the meshes.
    /// </summary>
    public class WeaponAttachment : MonoBehaviour
    {
        protected WeaponBase mWeapons;
        protected Animation mAttachmentPawn;
        protected Transform mEffectNode;
        protected Transform mTrans0;
        protected bool mIsVisible = false;

        public string IdleAnim { get; protected set; }
        public string FireAnim { get; protected set; }
        public string Fire2Anim { get; protected set; }
        public string Fire3Anim { get; protected set; }
        public string LoopFireAnim { get; protected set; }
        public string PrepareAnim { get; protected set; }
        public string BringUpAnim { get; protected set; }
        public string PutDownAnim { get; protected set; }
        public string PreReloadAnim { get; protected set; }
        public string ReloadAnim { get; protected set; }
        public string PostReloadAnim { get; protected set; }
        public string PullBoltAnim { get; protected set; }

        public Transform MuzzleFlashBone { get; protected set; }

        /// <summary>
        /// Long guns play one fire clip per shot (the clip speed follows the shot interval).
        /// </summary>
        public bool IsFireAnimSpeedMatchShootSpeed { get; protected set; }

        public AnimEventHandler AnimEventHandler { get; set; }

        /// <summary>
        /// The weapon, as the hand-held Weapon (null for other weapons).
        /// </summary>
        protected Weapon owner
        {
            get { return mWeapons as Weapon; }
        }

        public virtual GameObject[] MeshObjs
        {
            get { return new GameObject[0]; }
        }

        public virtual bool IsVisible
        {
            get { return mIsVisible; }
        }

        public virtual Animation AnimComponent
        {
            get { return mAttachmentPawn; }
        }

        public void Init(WeaponBase weapon, ItemWeapon itemWeapon)
        {
            mWeapons = weapon;
            IsFireAnimSpeedMatchShootSpeed = ItemTypeUtil.ParseItemType(itemWeapon.ItemTypeId) == ItemType.eLongGun;
            LoadAppearance(itemWeapon);
        }

        protected virtual void LoadAppearance(ItemWeapon itemWeapon)
        {
            LoadAttachmentResources(itemWeapon);
        }

        protected virtual void LoadAttachmentResources(ItemWeapon itemWeapon)
        {
        }

        public virtual AnimEventHandler GetAnimEventHandler()
        {
            return AnimEventHandler;
        }

        public virtual void SetVisible(bool inVisible)
        {
            mIsVisible = inVisible;
            UpdateInvisibleGroup();
        }

        public virtual void SetCameraVisible(bool inVisible)
        {
        }

        /// <summary>
        /// Shows or hides the renderers of every loaded mesh as the attachment is visible or not.
        /// </summary>
        protected void UpdateInvisibleGroup()
        {
            foreach (GameObject mesh in MeshObjs)
            {
                if (mesh != null)
                {
                    EngineUtil.ShowObj(mesh, mIsVisible);
                }
            }
        }

        /// <summary>
        /// Keeps the holder object on the node the model hangs from, so what is placed at the
        /// holder (effects, sounds) is at the weapon.
        /// </summary>
        protected void UpdateAttachment()
        {
            Transform node = mEffectNode != null ? mEffectNode : mTrans0;
            if (node != null)
            {
                transform.position = node.position;
                transform.rotation = node.rotation;
            }
        }

        /// <summary>
        /// Plays the bring-up clip (isSelect) or the put-down clip; false when the rig or the clip
        /// is missing, so nothing plays.
        /// </summary>
        public virtual bool PlaySelect(bool isSelect)
        {
            return PlayAnim(isSelect ? BringUpAnim : PutDownAnim);
        }

        public virtual void PlayIdle()
        {
            if (AnimComponent != null && !string.IsNullOrEmpty(IdleAnim) && AnimComponent[IdleAnim] != null)
            {
                AnimComponent.CrossFade(IdleAnim, 0.2f * TimeSource.TimeScale);
            }
        }

        public void PlayPreReload()
        {
            PlayAnim(PreReloadAnim);
        }

        public void PlayReload()
        {
            PlayAnim(ReloadAnim);
        }

        public void PlayPostReload()
        {
            PlayAnim(PostReloadAnim);
        }

        public void PlayPrepare()
        {
            PlayAnim(PrepareAnim);
        }

        public void PlayFire(bool isLoop)
        {
            PlayAnim(isLoop ? LoopFireAnim : FireAnim);
        }

        public void PlayFire2()
        {
            PlayAnim(Fire2Anim);
        }

        public void PlayFire3()
        {
            PlayAnim(Fire3Anim);
        }

        /// <summary>
        /// Plays a clip of the rig from its start (a fire clip restarts on every shot).
        /// </summary>
        protected bool PlayAnim(string animToPlay)
        {
            Animation anim = AnimComponent;
            if (anim == null || string.IsNullOrEmpty(animToPlay) || anim[animToPlay] == null)
            {
                return false;
            }
            anim.cullingType = AnimationCullingType.AlwaysAnimate;
            anim.Stop();
            return anim.Play(animToPlay);
        }
    }
}
