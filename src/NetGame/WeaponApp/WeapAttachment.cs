/*
 * Base component for a weapon's attached model that holds one clip name per action, visibility and
 * weapon-camera flags, and plays clips on a Unity Animation component. Init records the owning
 * weapon and load callback, sets the fire-speed flag from the item type, then calls the
 * overridable LoadConfig, where derived classes can fill in clip names, bones and components.
 * Every Play method except the empty PlayFinish goes through PlayAnim, which either runs
 * PlayAnimWait at once or starts it as a coroutine that waits for AnimComponent. IsCanReload and
 * IsCanFire gate actions on which clip is playing.
 */
using UnityEngine;
using System.Collections;

using ShareCode.AC;

namespace NetGame.WeaponApp
{
    // 武器挂接物。一些通用方法
    public class WeapAttachment : MonoBehaviour
    {
        public delegate void OnAssetLoadFinish();

        /// <summary>
        /// Selects the playback mode in PlayAnimWait: only Idle cross-fades, while the fire types
        /// and every other value stop all clips and then play.
        /// </summary>
        public enum AnimType
        {
            Idle,
            Fire,
            Fire2,
            Fire3,
            LoopFire,

            Prepare,
            BringUp,
            PutDown,

            PreReload,
            Reload,
            PostReload,

            PullBolt,
        }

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
        /// Returns null here, so the IsVisible setter only records the flag unless a derived class
        /// supplies a mesh.
        /// </summary>
        public virtual GameObject BodyMesh
        {
            get { return null; }
        }

        public NetGame.Weapon.NetWeapon Weapon { get; private set; }

        protected OnAssetLoadFinish mLoadFinishNotify;

        protected bool mIsVisible = false;
        protected bool mIsWeapCameraEnable = true;

        public virtual Animation AnimComponent { get; protected set; }

        // 动画事件的处理器
        public virtual AnimEventHandler AnimEventHandler { get; set; }

        public virtual bool IsVisible
        {
            get
            {
                return mIsVisible;
            }
            set
            {
                mIsVisible = value;
                if (null != BodyMesh)
                    EngineUtil.ShowObj(BodyMesh, value);
            }
        }

        // 是否是在武器摄像机显示
        public virtual bool IsWeapCameraEnable
        {
            get
            {
                return mIsWeapCameraEnable;
            }
            set
            {
                mIsWeapCameraEnable = value;
            }
        }

        public bool IsFireAnimSpeedMatchShootSpeed { get; protected set; }

        public void Init(NetGame.Weapon.NetWeapon weapon, WeaponPropertyStatic propertyStatic, int pos, OnAssetLoadFinish notify)
        {
            Weapon = weapon;
            mLoadFinishNotify = notify;

            ItemType type = ItemTypeUtil.ParseItemType(propertyStatic.WeaponBaseId.ItemTypeId);
            // Reset before the type test so that calling Init again with a weapon that is not a
            // long gun clears an earlier true.
            IsFireAnimSpeedMatchShootSpeed = false;
            if (type == ItemType.eLongGun)
                IsFireAnimSpeedMatchShootSpeed = true;
            
            // Runs last, after Weapon and the callback are set, so an override can use both.
            LoadConfig(propertyStatic, pos);
        }

        protected virtual void LoadConfig(WeaponPropertyStatic propertyStatic, int pos)
        {
        }

        public struct AnimParam
        {
            public AnimType Type;
            public string Name;

            public AnimParam(AnimType type, string name)
            {
                Type = type;
                Name = name;
            }
        }

        /// <summary>
        /// Reload needs an animation component; with the weapon camera off any state allows it;
        /// otherwise it is allowed only while a non-empty idle clip is playing, so an empty
        /// IdleAnim always returns false.
        /// </summary>
        public virtual bool IsCanReload()
        {
            if (null == AnimComponent)
                return false;

            if (!IsWeapCameraEnable)
                return true;

            if ( !string.IsNullOrEmpty( IdleAnim ) )
                if ( AnimComponent.IsPlaying( IdleAnim ) )
                    return true;

            return false;
        }

        /// <summary>
        /// Unlike IsCanReload, the camera flag is tested first and a missing component allows
        /// firing; only a playing bring-up clip blocks it.
        /// </summary>
        public virtual bool IsCanFire()
        {
            if (!IsWeapCameraEnable)
                return true;

            if (null == AnimComponent)
                return true;

            if ( !string.IsNullOrEmpty( BringUpAnim ) ) 
                if ( AnimComponent.IsPlaying( BringUpAnim ) )
                    return false;

            return true;
        }

        /// <summary>
        /// Polls every 0.2 seconds until AnimComponent is assigned, then plays the clip once and
        /// ends.
        /// </summary>
        public IEnumerator PlayAnimWait(AnimParam animParam)
        {
            while (null == AnimComponent)
                yield return new WaitForSeconds(0.2f);

            AnimType type = animParam.Type;
            string name = animParam.Name;

            // Forces the clip to advance even when the renderer is culled.
            AnimComponent.cullingType = AnimationCullingType.AlwaysAnimate;
            if (type == AnimType.Fire || type == AnimType.Fire2 || type == AnimType.Fire3 || type == AnimType.LoopFire)
            {
                AnimComponent.Stop();
                AnimComponent.Play(name);
            }
            else if (type == AnimType.Idle)
            {
                // The blend time follows the time scale, for example a TimeScale of 0.5 gives a
                // 0.1 second cross-fade.
                AnimComponent.CrossFade(name, 0.2f * Gameplay.TimeSource.TimeScale);
            }
            else
            {
                AnimComponent.Stop();
                AnimComponent.Play(name);
            }
        }

        protected void PlayAnim(string animToPlay, AnimType animType)
        {
            // An empty name returns before any pending wait is cancelled, so a queued earlier clip
            // can still start.
            if (string.IsNullOrEmpty(animToPlay))
                return;

            // Cancels a wait started by the string overload below, so an older queued clip cannot
            // play after this newer one.
            StopCoroutine("PlayAnimWait");
            if (null == AnimComponent)
            {
                StartCoroutine("PlayAnimWait", new AnimParam(animType, animToPlay));
            }
            else
            {
                // With the component present, one MoveNext runs the iterator synchronously: the
                // wait loop is skipped, the clip starts, and the iterator reaches its end.
                PlayAnimWait(new AnimParam(animType, animToPlay)).MoveNext();
            }
        }

        public virtual void PlayIdle()
        {
            PlayAnim(IdleAnim, AnimType.Idle);
        }

        public virtual void PlayBringUp()
        {
            PlayAnim(BringUpAnim, AnimType.BringUp);
        }

        public virtual void PlayPutDown()
        {
            PlayAnim(PutDownAnim, AnimType.PutDown);
        }

        public virtual void PlayPreReload()
        {
            PlayAnim(PreReloadAnim, AnimType.PreReload);
        }

        public virtual void PlayReload()
        {
            PlayAnim(ReloadAnim, AnimType.Reload);
        }

        public virtual void PlayPostReload()
        {
            PlayAnim(PostReloadAnim, AnimType.PostReload);
        }

        public virtual void PlayPrepare()
        {
            PlayAnim(PrepareAnim, AnimType.Prepare);
        }

        /// <summary>
        /// No-op in the base; nothing is played.
        /// </summary>
        public virtual void PlayFinish()
        {
            
        }

        public void PlayFire()
        {
            PlayAnim(FireAnim, AnimType.Fire);
        }

        public void PlayFire2()
        {
            PlayAnim(Fire2Anim, AnimType.Fire2);
        }

        public void PlayFire3()
        {
            PlayAnim(Fire3Anim, AnimType.Fire3);
        }

        /// <summary>
        /// Loop fire takes the same stop-then-play branch as single shots, restarting from the
        /// first frame on each call.
        /// </summary>
        public virtual void PlayLoopFire()
        {
            PlayAnim(LoopFireAnim, AnimType.LoopFire);
        }

        public void PlayPullBolt()
        {
            PlayAnim(PullBoltAnim, AnimType.PullBolt);
        }
    }
}
