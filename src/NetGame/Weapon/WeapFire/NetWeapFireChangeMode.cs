/*
 * Implements a secondary fire mode that raises and lowers a weapon scope instead of firing. In
 * first-person view a fire press raises the scope, and putting the weapon down, reloading or
 * stopping fire can lower it. OpenTelescope and CloseTelescope push back NextFireTime, flip
 * mCurStateIndex between 0 and 1, and call ApplyEffect, which builds a linear FOV curve that
 * ModeTick samples into the main fire mode's CameraFOV. ApplyEffect also turns auto-aim on for a
 * moment, and a coroutine turns it off after mFovAnimPeriod. The scope overlay and the sniper
 * progress and fire-state indicators are driven through the TelescopeView locator.
 */
namespace NetGame.Weapon.WeapFire
{
    using Gameplay;
    using NetGame.Player;
    using NetGame.PlayerControl;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using UISystem;
    using UnityEngine;

    public class NetWeapFireChangeMode : NetWeapFire
    {
        /// <summary>
        /// Length in seconds of the FOV transition ApplyEffect builds outside AutoTest, and also
        /// the wait before StopAutoAim turns auto-aim off.
        /// </summary>
        protected float mFovAnimPeriod = 0.5f;
        /// <summary>
        /// Number of zoom levels; arrays indexed by state have mScopeCount + 1 slots, with index 0
        /// meaning unscoped. LoadConfig sets it to 1.
        /// </summary>
        protected int mScopeCount;
        protected int mCurStateIndex;
        /// <summary>
        /// Per-level seconds that GetFireDuration adds to NextFireTime when the scope opens or
        /// closes.
        /// </summary>
        protected float[] mOpenDuration;
        protected float[] mCloseDuration;
        /// <summary>
        /// Target camera FOV per state index, filled from PropertyStatic: slot 0 for unscoped, slot
        /// 1 for scoped.
        /// </summary>
        protected float[] mFovLevels;
        /// <summary>
        /// Curve from the FOV at the moment of a change to the target level; it stays null until
        /// the first ApplyEffect, and ModeTick skips the FOV update while it is null.
        /// </summary>
        protected AnimationCurve mFovAnimCurve;
        protected bool[] IsHideCrosshair;
        protected string mUITelescopName;
        /// <summary>
        /// Handle to the pending StopAutoAim coroutine, kept so that a later scope-open can cancel
        /// it before starting a new one.
        /// </summary>
        private Coroutine mAutoAim;

        public NetWeapFireChangeMode()
        {
        }

        protected NetWeapon Weapon { get; private set; }

        public int CurStateIndex
        {
            get => 
                this.mCurStateIndex;
            // Only a change between zero and non-zero has an effect, through OpenTelescope or
            // CloseTelescope, which set mCurStateIndex themselves; a value on the same side of
            // zero as the current index does nothing.
            set
            {
                if ((this.mCurStateIndex == 0) && (value > 0))
                {
                    this.OpenTelescope();
                }
                if ((this.mCurStateIndex > 0) && (value == 0))
                {
                    this.CloseTelescope();
                }
            }
        }

        /// <summary>
        /// True only in state 1, the single scoped level that LoadConfig configures.
        /// </summary>
        public bool IsScopeOpen =>
            (this.mCurStateIndex == 1);

        /// <summary>
        /// Non-sniping weapons always report exclusive; sniping rifles report it only while scoped.
        /// </summary>
        public override bool IsModeExclusiveAlways
        {
            get
            {
                if (!this.Weapon.IsSnipingRifle)
                {
                    return true;
                }
                return this.IsScopeOpen;
            }
        }

        public override void Initialize(NetWeaponBase inWeapon, int inMode)
        {
            base.Initialize(inWeapon, inMode);
            // Stored as NetWeapon for the scope, camera and UI members below; it is null if
            // inWeapon is some other NetWeaponBase type.
            this.Weapon = inWeapon as NetWeapon;
        }

        public override void LoadConfig()
        {
            base.LoadConfig();
            this.IsAutomatic = false;
            base.IsModeFiringExclusive = false;
            base.AmmoPerFire = 1;
            base.FireRate = 900.0f;
            this.mScopeCount = 1;
            // Both duration arrays hold one entry per scope level, and each entry is set to 0.3
            // seconds.
            this.mOpenDuration = new float[this.mScopeCount];
            this.mCloseDuration = new float[this.mScopeCount];
            int index = 0;
            while (index < this.mScopeCount)
            {
                this.mOpenDuration[index] = 0.3f;
                this.mCloseDuration[index] = 0.3f;
                index++;
            }
            // The FOV and crosshair arrays have one more slot than there are levels, so that index
            // 0 can stand for the unscoped state.
            this.mFovLevels = new float[this.mScopeCount + 1];
            this.mFovLevels[0] = PropertyStatic.WeaponFOV;
            this.mFovLevels[1] = PropertyStatic.WeaponFOV2;
            this.IsHideCrosshair = new bool[this.mScopeCount + 1];
            this.IsHideCrosshair[0] = true;
            this.IsHideCrosshair[1] = false;
            // A non-empty name makes ShowTelescopeAim show or hide the telescope UI.
            this.mUITelescopName = "TelescopBoltAction";
        }

        public override void Reset()
        {
            base.Reset();
            // Only the index is cleared here; no FOV, UI or server update runs.
            this.mCurStateIndex = 0;
        }

        public override void OnPutDown()
        {
            base.OnPutDown();
            // If the weapon is put down while scoped, the scope closes; when the pawn still holds
            // this weapon, the camera FOV is written straight from the main mode's CameraFOV
            // instead of waiting for the curve.
            if (this.Weapon.IsFirstPersonView())
            {
                if (this.IsScopeOpen)
                {
                    this.CloseTelescope();
                    if (((this.Weapon != null) && (this.Weapon.Instigator != null)) && ((this.Weapon.Instigator.Weapon == this.Weapon) && (this.Weapon.MainFireMode != null)))
                    {
                        GameBase.Cameras.CachedMainCamera.fieldOfView = this.Weapon.MainFireMode.CameraFOV;
                    }
                }
            }
        }

        public override void OnReload()
        {
            base.OnReload();
            // Reloading while scoped in first-person view closes the scope.
            if (this.Weapon.IsFirstPersonView() && this.IsScopeOpen)
            {
                this.CloseTelescope();
            }
        }

        public override void ModeTick()
        {
            // The curve keys are in WeaponTime, so sampling at the current time gives the FOV
            // partway through the transition; past the last key the curve holds the target level.
            float time = TimeSource.WeaponTime(false);
            base.ModeTick();
            if (this.Weapon.IsFirstPersonView() && (this.mFovAnimCurve != null) && (this.Weapon.MainFireMode != null))
            {
                this.Weapon.MainFireMode.CameraFOV = this.mFovAnimCurve.Evaluate(time);
            }
        }

        protected override void ModeDoFire()
        {
            float time = TimeSource.WeaponTime(false);
            if (this.Weapon.IsFirstPersonView())
            {
                // Fire acts only when already scoped, or when the first-person attachment is
                // missing, has no animation component, or is playing its idle animation.
                if ((this.mCurStateIndex != 0) || ((this.Weapon.Attachment1st == null) || ((this.Weapon.Attachment1st.AnimComponent == null) || this.Weapon.Attachment1st.AnimComponent.IsPlaying(this.Weapon.Attachment1st.IdleAnim))))
                {
                    // If a main fire mode exists, it must also allow firing.
                    if ((this.Weapon.MainFireMode == null) || this.Weapon.MainFireMode.AllowFire())
                    {
                        // Only the shot that brings ShotsFired to 1 opens the scope, so later
                        // counted shots leave it unchanged.
                        this.ShotsFired++;
                        if (this.ShotsFired <= 1)
                        {
                            this.OpenTelescope();
                        }
                    }
                }
            }
        }

        public override void PostAltModeFire()
        {
            // Runs only under AutoTest with firing enabled. If fire is no longer held, the scope
            // closes; otherwise the test flags switch to scoped aiming. NextFireTime is then
            // raised to at least the main mode's, so this mode cannot act before the main mode's
            // next shot.
            if (this.Weapon.IsFirstPersonView())
            {
                if (AutoTest.Online() && !AutoTest.NotFire)
                {
                    if (!this.IsFiring)
                    {
                        this.CloseTelescope();
                    }
                    else
                    {
                        AutoTest.MaxniumSpeedAimming = false;
                        AutoTest.ScopePositionAiming = true;
                    }
                    if (!GameBase.Weapon.IsSnipingRifleAutoFire)
                    {
                        CrosshairState.Instance.IsAutomaticFire = true;
                    }
                    this.NextFireTime = Mathf.Max(this.NextFireTime, this.Weapon.MainFireMode.NextFireTime);
                }
            }
        }

        public override void StopFiring()
        {
            base.StopFiring();
            // When a sniping rifle stops firing while scoped, a manual rifle with auto-fire off
            // only clears the crosshair's automatic-fire flag and stays scoped; every other case
            // closes the scope.
            if (this.IsScopeOpen && this.Weapon.IsSnipingRifle)
            {
                if (this.Weapon.IsFirstPersonView())
                {
                    if (!this.Weapon.IsSnipingRifleAutomatic && !GameBase.Weapon.IsSnipingRifleAutoFire)
                    {
                        CrosshairState.Instance.IsAutomaticFire = false;
                    }
                    else
                    {
                        this.CloseTelescope();
                    }
                }
            }
        }

        public void OpenTelescope()
        {
            if (this.Weapon.IsFirstPersonView())
            {
                float time = TimeSource.WeaponTime(false);
                // Adds the open duration to NextFireTime but never leaves it earlier than now. For
                // example, with duration 0.3 and now 10.0, a NextFireTime of 5.0 becomes 10.0 and
                // one of 10.0 becomes 10.3. This runs even when the scope is already open.
                this.NextFireTime = Mathf.Max(this.NextFireTime + this.GetFireDuration(true, this.mCurStateIndex), time);
                // Only the change from 0 to 1 applies the FOV and crosshair effect, shows the
                // scope UI and, for the main character's pawn, sends the new index to the server
                // as a byte.
                if (this.mCurStateIndex == 0)
                {
                    this.mCurStateIndex = 1;
                    this.ApplyEffect(1);
                    this.ShowTelescopeAim(true);
                    NetPlayerPawnBase instigator = this.Weapon.Instigator as NetPlayerPawnBase;
                    if ((instigator != null) && instigator.IsMainChar)
                    {
                        this.Weapon.CallServer(PRCFuncProtocol.ChangeScopeState, (byte) this.mCurStateIndex);
                    }
                }
                this.RefreshTelescopeUI();
            }
        }

        public void CloseTelescope()
        {
            if (this.Weapon.IsFirstPersonView())
            {
                float time = TimeSource.WeaponTime(false);
                // Same NextFireTime rule as opening, using the close duration for the current
                // state.
                this.NextFireTime = Mathf.Max(this.NextFireTime + this.GetFireDuration(false, this.mCurStateIndex), time);
                if (this.mCurStateIndex > 0)
                {
                    this.mCurStateIndex = 0;
                    this.ApplyEffect(0);
                    this.ShowTelescopeAim(false);
                }
                // Closing also stops the main fire mode through ClientStopFire(0) if it is firing,
                // and clears both AutoTest aiming flags.
                if (this.Weapon.MainFireMode.IsFiring)
                {
                    this.Weapon.ClientStopFire(0);
                }
                this.RefreshTelescopeUI();
                AutoTest.MaxniumSpeedAimming = false;
                AutoTest.ScopePositionAiming = false;
            }
        }

        public void Switch()
        {
            // Moves to the next state in 0..mScopeCount and wraps around, so with one level it
            // alternates between 0 and 1. It always charges the old state's close duration. The UI
            // is shown when leaving state 0 and hidden when leaving the last level. This method
            // does not check first-person view and does not notify the server.
            float time = TimeSource.WeaponTime(false);
            this.NextFireTime = Mathf.Max(this.NextFireTime + this.GetFireDuration(false, this.mCurStateIndex), time);
            int mCurStateIndex = this.mCurStateIndex;
            this.mCurStateIndex = (this.mCurStateIndex + 1) % (this.mScopeCount + 1);
            if (mCurStateIndex == 0)
            {
                this.ApplyEffect(this.mCurStateIndex);
                this.ShowTelescopeAim(true);
            }
            else if (mCurStateIndex == this.mScopeCount)
            {
                this.ApplyEffect(this.mCurStateIndex);
                this.ShowTelescopeAim(false);
            }
            else
            {
                this.ApplyEffect(this.mCurStateIndex);
            }
            this.RefreshTelescopeUI();
        }

        /// <summary>
        /// Passed as the OperatingProgress delegate so the view can poll the main mode's
        /// FireLeftProgress.
        /// </summary>
        private float Progress() => 
            this.Weapon.MainFireMode.FireLeftProgress;

        public void OnSystemSettingChanged()
        {
            if (this.IsScopeOpen)
            {
                this.RefreshTelescopeUI();
            }
        }

        /// <summary>
        /// Returns 0.3 by default. Below the top level, opening reads mOpenDuration at
        /// mCurStateIndex and closing reads mCloseDuration[series]. At the top level, closing reads
        /// the previous level's entry and opening keeps 0.3. With one level, (true, 0) gives
        /// mOpenDuration[0] and (false, 1) gives mCloseDuration[0].
        /// </summary>
        protected float GetFireDuration(bool isOpen, int series)
        {
            float num = 0.3f;
            if (series < this.mScopeCount)
            {
                if (isOpen)
                {
                    num = this.mOpenDuration[this.mCurStateIndex];
                }
                else
                {
                    num = this.mCloseDuration[series];
                }
            }
            else if (!isOpen)
            {
                num = this.mCloseDuration[series - 1];
            }
            return num;
        }

        protected void ShowTelescopeAim(bool isShow)
        {
            if (isShow)
            {
                // Showing the scope first clears the weapon's aimed enemy target.
                this.Weapon.ClearAimedEnemyTarget();
            }
            if (!string.IsNullOrEmpty(this.mUITelescopName))
            {
                this.ShowTelescopeUI(isShow);
            }
        }

        protected void ShowTelescopeUI(bool isShow)
        {
            if (isShow)
            {
                TelescopeBhvr.TelescopeParam param = BehaviourLocator<TelescopeView, TelescopeBhvr>.GetInstance().ShowUI(this.mUITelescopName);
            }
            else
            {
                BehaviourLocator<TelescopeView, TelescopeBhvr>.GetInstance().HideUI();
            }
            // The first-person attachment's weapon camera is on exactly while the overlay is
            // shown.
            this.Weapon.Attachment1st.IsWeapCameraEnable = isShow;
        }

        protected void RefreshTelescopeUI()
        {
            // Progress and fire-state indicators appear only for automatic sniping rifles while
            // scoped, and the auto and manual indicators follow the global auto-fire setting.
            if ((this.mCurStateIndex > 0) && (this.Weapon.IsSnipingRifle && this.Weapon.IsSnipingRifleAutomatic))
            {
                TelescopeView view = BehaviourLocator<TelescopeView, TelescopeBhvr>.GetInstance();
                view.ShowOperatingProgress(new OperatingProgress(this.Progress));
                if (GameBase.Weapon.IsSnipingRifleAutoFire)
                {
                    view.SetAutoFireState(true);
                    view.SetManualFireState(false);
                }
                else
                {
                    view.SetAutoFireState(false);
                    view.SetManualFireState(true);
                }
            }
        }

        private void ApplyEffect(int changeIndex)
        {
            float time = TimeSource.WeaponTime(false);
            this.Weapon.IsHideCrossHair = this.IsHideCrosshair[changeIndex];
            float mCameraFOV = this.Weapon.MainFireMode.CameraFOV;
            // Outside AutoTest, the FOV eases from the current CameraFOV to the state's level over
            // mFovAnimPeriod. Under AutoTest, closing sets CameraFOV to level 0 at once with a
            // flat curve, and opening uses a 0.02-second curve.
            if (!AutoTest.Online())
            {
                this.mFovAnimCurve = AnimationCurve.Linear(time, mCameraFOV, time + this.mFovAnimPeriod, this.mFovLevels[this.mCurStateIndex]);
            }
            else if (this.mCurStateIndex == 0)
            {
                this.mFovAnimCurve = AnimationCurve.Linear(time, this.mFovLevels[this.mCurStateIndex], time + 0.1f, this.mFovLevels[this.mCurStateIndex]);
                this.Weapon.MainFireMode.CameraFOV = this.mFovLevels[this.mCurStateIndex];
            }
            else
            {
                this.mFovAnimCurve = AnimationCurve.Linear(time, mCameraFOV, time + 0.02f, this.mFovLevels[this.mCurStateIndex]);
            }
            // Auto-aim follows the scope state, and on opening StopAutoAim turns it off after
            // mFovAnimPeriod; any pending coroutine is stopped first, so only the latest open
            // schedules the turn-off.
            NetAutoAiming autoAiming = NetPlayerCmd.Instance.Controller.AutoAiming;
            if (autoAiming != null)
            {
                autoAiming.AutoAim(this.IsScopeOpen);
                if (this.IsScopeOpen)
                {
                    if (this.mAutoAim != null)
                    {
                        GlobalCoroutine.Instance.StopCoroutine(this.mAutoAim);
                    }
                    this.mAutoAim = GlobalCoroutine.Instance.StartCoroutine(this.StopAutoAim(autoAiming));
                }
            }
        }

        private IEnumerator StopAutoAim(NetAutoAiming autoAim)
        {
            // WaitForSeconds counts Unity's scaled time, not WeaponTime.
            yield return new WaitForSeconds(this.mFovAnimPeriod);
            if (autoAim != null)
            {
                autoAim.AutoAim(false);
            }
        }
    }
}
