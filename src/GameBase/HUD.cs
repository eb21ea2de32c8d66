/*
 * IMGUI overlay for the crosshair and the aiming indicators. OnGUI draws only when Working is set,
 * the controller, viewer and weapon exist, no loading window is active, and the UI has no focus.
 * It then fetches the crosshair panel on first use and shows or hides it per weapon. It also draws
 * tracking and target-indicator textures from AimState and CrosshairState. Start loads the
 * textures and records the HUD in a static, so OnAgentHit can forward hits to its panel.
 */
using UnityEngine;
using UISystem;

namespace GameBase
{
    public class HUD : MonoBehaviour, ObNPMemberBase
    {
        bool working;
        public bool Working { get { return working; } set { working = value; } }

        PlayerController pctrl;

        Gameplay.CrosshairPanel crosshairPanel;

        /// <summary>
        /// The last HUD whose Start ran; OnAgentHit does nothing until then, and until OnGUI has
        /// fetched the panel.
        /// </summary>
        static HUD theHUD;

        Texture _autoAimingPtr_Gun;
        Texture _traceToOthers;
        Texture _autoAimingPtr_Knife;
        Texture _You_Should_Aim_Right_Target;

        public HUD()
        {
            working = false;
        }

        public void Start()
        {
            theHUD = this;

            _autoAimingPtr_Gun = Resources.Load("Textures/Trace_To_Aiming_Target") as Texture;

            _traceToOthers = Resources.Load("Textures/Trace_To_Others") as Texture;

            // One texture serves both the knife pointer and the wrong-target indicator, drawn at
            // 0.21 and 0.2 of screen height.
            _autoAimingPtr_Knife = _You_Should_Aim_Right_Target = Resources.Load("Textures/AutoAimingTarget_Modify") as Texture;

            pctrl = GetComponent<PlayerController>();
        }

        public static void OnAgentHit()
        {
            if (theHUD != null)
            {
                if (theHUD.crosshairPanel != null)
                {
                    theHUD.crosshairPanel.OnHit();
                }
            }
        }

        public void OnGUI()
        {
            if (!Working)
            {
                return;
            }

            if (pctrl == null)
            {
                return;
            }

            if (pctrl.Viewer == null)
            {
                return;
            }

            if (pctrl.Viewer.Weapon == null)
            {
                return;
            }

            if (Gameplay.BehaviourLocator<Gameplay.LoadingWindow, LoadingBhvr>.GetInstance().isActive == true)
            {
                return;
            }

            if (UIManager.FocusInUI() == true)
            {
                return;
            }

            if (crosshairPanel == null)
            {
                // Looked up once, on the first OnGUI that passes the checks, and switched to net
                // mode.
                crosshairPanel = Gameplay.BehaviourLocator<Gameplay.CrosshairPanel, CrosshairBhvr>.GetInstance();
                crosshairPanel.IsNetMode = true;
            }

            if (pctrl.Viewer.Weapon.IsHideCrossHair)
            {
                crosshairPanel.Hide();
            }
            else
            {
                crosshairPanel.Show();
            }

            if (Gameplay.AimState.Instance.IsTracking)
            {
                Vector3 center = Gameplay.AimState.Instance.ScreenCenter;
                // Flipped because GUI coordinates start at the top and screen coordinates at the
                // bottom; at height 1080, a y of 300 becomes 780.
                center.y = Screen.height - center.y;

                /// 设置 9宫格 轨迹目标图片 width
                float pW = Screen.height * 0.21f;
                float alw = pW * 1f;

                GUI.DrawTexture(new Rect(center.x - pW / 2, center.y - pW / 2, pW, pW), _traceToOthers);

                Vector3 dir = (Gameplay.AimState.Instance.TargetScreenPosition - Gameplay.AimState.Instance.ScreenCenter);
                // Caps the pointer's offset at half the frame. At height 1080, pW is 226.8, so an
                // offset of 200 is shortened to 113.4 in the same direction.
                if (dir.magnitude > pW / 2)
                {
                    /// 超过追踪图片，将其限制在图片范围之内
                    dir = dir.normalized * pW / 2;
                }

                Vector2 p;
                p.x = center.x + dir.x;
                // The y offset is subtracted because dir is in screen space, where y points up,
                // while center is already flipped.
                p.y = center.y - dir.y;

                GUI.DrawTexture(new Rect(p.x - alw / 2, p.y - alw / 2, alw, alw), _autoAimingPtr_Gun);
            }

            if (Gameplay.CrosshairState.Instance.IsActive && Gameplay.CrosshairState.Instance.HasTarget && Gameplay.CrosshairState.Instance.ShowIndicator == true)
            {
                Vector2 center = Gameplay.CrosshairState.Instance.ScreenPosition;
                // Flipped from screen to GUI coordinates, as in the tracking block above.
                center.y = Screen.height - center.y;

                Texture tax;
                float paw;

                if (Gameplay.CrosshairState.Instance.IsWrongTarget)
                {
                    tax = _You_Should_Aim_Right_Target;
                    paw = Screen.height * 0.2f;
                }
                else
                {
                    tax = _autoAimingPtr_Knife;
                    paw = Screen.height * 0.21f;
                }

                GUI.DrawTexture(new Rect(center.x - paw / 2, center.y - paw / 2, paw, paw), tax);
            }
        }
    }
}
