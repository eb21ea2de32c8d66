using System;
using System.Collections.Generic;
using ResKit;
using UISystem;
using UnityEngine;
using Object = System.Object;
using ResManage;

namespace Gameplay
{
    /// <summary>
    /// Each closed &lt;T, T1&gt; pair has its own static _win, so each window type is cached
    /// separately. A lookup that finds nothing is tried again on the next call.
    /// </summary>
    public class BehaviourLocator<T, T1> : BgmController where T : BgmController where T1 : UIBehavior
    {
        private static T _win;

        public static T GetInstance()
        {
            if (_win == null) _win = UIManager.FindWindow<T>();
            return _win;
        }

        public T1 GetBhvr()
        {
            // The as-cast gives null when win is not a T1.
            return win as T1;
        }

        public static void Register() { UIManager.StaticAddWindow<T, T1>(); }
    }

    public class BgmController : ObClassBase
    {
        protected static bool OpenUIWin = false;
        private static bool _checkUseGC = false;
        private static int _gcCounter = 0;
        protected UIBehavior win;
        protected bool WinInit;
        protected bool WinShow;
        private int _state;

        protected float AutoHideTime = 0.3f;
        private AtlasManager.AtlasType type = AtlasManager.AtlasType.Common;

        private static AudioSource _openWinAuSour;
        private static AudioSource _pickUpAuSour;

        /// <summary>
        /// The atlas is unloaded only after the next fixed-update step, not in the frame that asked
        /// for it.
        /// </summary>
        IEnumerator<WaitForFixedUpdate> UnloadAtlasRoutine(AtlasManager.AtlasType type)
        {
            yield return new WaitForFixedUpdate();

            AtlasManager.Instance.UnloadAtlasByType(type);
        }

        /// <summary>
        /// How many MakeTransparent calls are not yet matched by Opaque; the window is see-through while
        /// it is above 0.
        /// </summary>
        private int _tranCnt;
        /// <summary>The Time.time at which a delayed close hides the Bhvr object.</summary>
        private float _hideTime;

        /// <summary>_state while the window is closed.</summary>
        private const int StateHidden = 0;
        /// <summary>_state while the window is open.</summary>
        private const int StateShown = 1;
        /// <summary>_state while a closed window waits HideDelayTime before its object is hidden.</summary>
        private const int StateHiding = 2;

        /// <summary>
        /// Between SetCloseAtOnce(true) and SetCloseAtOnce(), closes hide the Bhvr object at once instead
        /// of after its HideDelayTime, and are counted for FreeUnusedAssets.
        /// </summary>
        public static void SetCloseAtOnce(bool atOnce = false)
        {
            _checkUseGC = atOnce;
        }

        /// <summary>Sets the flag that OpenWindow raises when a window opens.</summary>
        public static void SetWindowOpened(bool opened)
        {
            OpenUIWin = opened;
        }

        /// <summary>
        /// After a bulk close, frees the assets the closed windows no longer use.
        /// </summary>
        public static void FreeUnusedAssets()
        {
            if (_gcCounter > 0)
            {
                _gcCounter = 0;
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }
        }

        /// <summary>
        /// The music source: the AudioSource on the main camera, added on first use.
        /// </summary>
        public static AudioSource MusicSource
        {
            get
            {
                Camera camera = Camera.main;
                if (camera == null)
                {
                    return null;
                }
                AudioSource source = camera.GetComponent<AudioSource>();
                if (source == null)
                {
                    source = camera.gameObject.AddComponent<AudioSource>();
                }
                return source;
            }
        }

        /// <summary>
        /// The source the UI sounds play on, made on first use on an object kept across scene
        /// loads.
        /// </summary>
        public static AudioSource GetAudioSource()
        {
            if (_openWinAuSour == null)
            {
                GameObject go = new GameObject(typeof(BgmController).Name);
                UnityEngine.Object.DontDestroyOnLoad(go);
                _openWinAuSour = go.AddComponent<AudioSource>();
            }
            return _openWinAuSour;
        }

        /// <summary>Runs once when UIManager creates the window, before its Bhvr is attached.</summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Attaches the window's Bhvr: runs its Init (which hides it), then shows it again if the
        /// window was opened before the Bhvr came.
        /// </summary>
        public virtual void AddBehaviour(UIBehavior bhvr)
        {
            win = bhvr;
            win.Init();
            WinInit = true;
            if (WinShow)
            {
                ShowBehaviour();
            }
        }

        /// <summary>The attached Bhvr, or null before AddBehaviour.</summary>
        public UIBehavior GetBehaviour()
        {
            return win;
        }

        /// <summary>Whether the window is open.</summary>
        public bool isActive
        {
            get { return WinShow; }
        }

        /// <summary>
        /// Shows the window's Bhvr object and closes the other windows of its group.
        /// </summary>
        public virtual void OpenWindow()
        {
            WinShow = true;
            _state = StateShown;
            OpenUIWin = true;
            if (win != null)
            {
                ShowBehaviour();
            }
        }

        private void ShowBehaviour()
        {
            UIManager.HideSameGroupWindow(win);
            win.gameObject.SetActive(true);
            if (win.HideTrigerObj != null)
            {
                win.HideTrigerObj.SetActive(false);
            }
            if (win.ShowTrigerObj != null)
            {
                win.ShowTrigerObj.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the window's Bhvr object, after its HideDelayTime unless inside SetCloseAtOnce(true).
        /// A window without a Bhvr is only marked closed.
        /// </summary>
        public virtual void CloseWindow()
        {
            WinShow = false;
            if (win == null)
            {
                _state = StateHidden;
                return;
            }
            if (_state == StateShown)
            {
                if (_checkUseGC)
                {
                    _gcCounter++;
                }
                if (win.ShowTrigerObj != null)
                {
                    win.ShowTrigerObj.SetActive(false);
                }
                if (win.HideTrigerObj != null)
                {
                    win.HideTrigerObj.SetActive(true);
                }
                if (!_checkUseGC && win.HideDelayTime > 0f && win.gameObject.activeSelf)
                {
                    _state = StateHiding;
                    _hideTime = Time.time + win.HideDelayTime;
                    return;
                }
            }
            else if (_state == StateHiding && !_checkUseGC)
            {
                return;
            }
            _state = StateHidden;
            win.gameObject.SetActive(false);
        }

        /// <summary>Called every frame; hides the Bhvr object once a delayed close is due.</summary>
        public virtual void Tick()
        {
            if (_state == StateHiding && Time.time >= _hideTime)
            {
                _state = StateHidden;
                if (win != null)
                {
                    win.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>Called when the player goes back to login, for windows that keep player data.</summary>
        public virtual void ClearDataForLogin()
        {
        }

        /// <summary>Whether the window is see-through (MakeTransparent called more often than Opaque).</summary>
        public bool IsTransparent
        {
            get { return _tranCnt > 0; }
        }

        /// <summary>
        /// Makes the window see-through: the first call hides its panels and renderers and turns
        /// its colliders off, remembering which were on. Each call must be matched by Opaque.
        /// </summary>
        public void MakeTransparent()
        {
            _tranCnt++;
            if (_tranCnt == 1 && win != null)
            {
                foreach (UIPanel panel in win.PanelList)
                {
                    panel.alpha = 0f;
                }
                foreach (Renderer renderer in win.RendererList)
                {
                    renderer.enabled = false;
                }
                foreach (UIBehavior._ColliderItem item in win.ColliderList)
                {
                    item.Enable = item.Collider.enabled;
                    item.Collider.enabled = false;
                }
            }
        }

        /// <summary>Undoes one MakeTransparent; the last one makes the window visible and clickable again.</summary>
        public void Opaque()
        {
            if (_tranCnt > 0)
            {
                _tranCnt--;
                if (_tranCnt == 0)
                {
                    Restore();
                }
            }
        }

        /// <summary>Drops every pending MakeTransparent and makes the window visible and clickable again.</summary>
        public void ResetTranCnt()
        {
            if (_tranCnt > 0)
            {
                _tranCnt = 0;
                Restore();
            }
        }

        private void Restore()
        {
            if (win == null)
            {
                return;
            }
            foreach (UIPanel panel in win.PanelList)
            {
                panel.alpha = 1f;
            }
            foreach (Renderer renderer in win.RendererList)
            {
                renderer.enabled = true;
            }
            foreach (UIBehavior._ColliderItem item in win.ColliderList)
            {
                item.Collider.enabled = item.Enable;
            }
        }
    }
}
