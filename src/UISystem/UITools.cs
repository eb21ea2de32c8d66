/*
 * Static helpers for UI code. The Fill and SetActive methods set a widget's text, atlas icon,
 * color or active state, and log an error instead of throwing when the target is null. SendMessage
 * delivers a GameObject message while raising IsPlayUISound, and CreateUIEffect clones an effect
 * object under a transform. The only state kept is that flag.
 */
using ResManage;
using UnityEngine;

namespace UISystem
{
    public class UITools
    {
        /// <summary>
        /// Starts false, and SendMessage below raises it for the length of its send and lowers it
        /// again afterward.
        /// </summary>
        public static bool IsPlayUISound = false;

        /// <summary>
        ///     填充文本
        /// </summary>
        /// <param name="label">文本控件</param>
        /// <param name="obj">内容</param>
        public static void FillLabel(UILabel label, object obj)
        {
            if (label != null)
            {
                // A null obj is handled like a null label: the text is left unchanged and the
                // error below is logged. For example, FillLabel(label, 5) sets the text to "5".
                if (obj != null)
                {
                    label.text = obj.ToString();
                    return;
                }
            }

            Debug.LogError(" Can not fill a UILabel......where??");
        }

        /// <summary>
        ///     填充图片
        /// </summary>
        /// <param name="sprite">图片控件</param>
        /// <param name="iconName">图片名</param>
        public static void FillSprite(UISprite sprite, string iconName)
        {
            if (sprite != null)
            {
                // A null or empty icon name skips the atlas call without logging, so the sprite
                // keeps its current icon.
                if (!string.IsNullOrEmpty(iconName))
                {
                    AtlasManager.Instance.SetIcon(sprite, iconName);
                }
            }
            else
            {
                Debug.LogError(" Can not fill a UISprite......where??");
            }
        }

        public static void SendMessage(GameObject obj, string msg,
            SendMessageOptions option = SendMessageOptions.DontRequireReceiver)
        {
            if (obj != null)
            {
                // The flag is true only while this call runs, so code reached through the message
                // sees true. It is set back to false afterward, including after an empty msg or a
                // null obj.
                IsPlayUISound = true;

                if (!string.IsNullOrEmpty(msg))
                {
                    // With the default DontRequireReceiver, Unity raises no error when no
                    // component on obj has a method of that name.
                    obj.SendMessage(msg, option);
                }
            }
            else
            {
                Debug.LogError(" Can not fill a GameObject for MSG :" + msg);
            }

            IsPlayUISound = false;
        }

        /// <summary>
        ///     填充颜色
        /// </summary>
        /// <param name="widget">UIWidget</param>
        /// <param name="color">颜色值</param>
        public static void FillColor(UIWidget widget, Color color)
        {
            if (widget != null)
            {
                widget.color = color;
            }
            else
            {
                Debug.LogError(" Can not fill UIWidget");
            }
        }

        /// <summary>
        ///     设置显示
        /// </summary>
        /// <param name="obj">GameObject实例</param>
        /// <param name="active">true为显示，false为不显示</param>
        public static void SetActive(GameObject obj, bool active)
        {
            if (obj != null)
            {
                obj.SetActive(active);
            }
            else
            {
                Debug.LogError(" Can not SetActive");
            }
        }

        public static Object CreateUIEffect(Transform tran, Object effect)
        {
            // The clone is first placed at tran's world position and rotation. If effect is not a
            // GameObject, the cast yields null and the method returns null.
            var eff = Object.Instantiate(effect, tran.position, tran.rotation) as GameObject;
            if (eff != null)
            {
                // Setting parent keeps the world pose, so the local position and rotation are
                // reset right after to sit exactly on tran.
                eff.transform.parent = tran;
                eff.transform.localPosition = Vector3.zero;
                eff.transform.localRotation = Quaternion.identity;
                // The scale is copied from tran's localScale rather than set to one. For example,
                // a tran with localScale 2 gives the effect localScale 2, and so a world scale
                // four times that of tran's parent.
                eff.transform.localScale = tran.localScale;
                EngineUtil.ChangeLayer(eff, tran.gameObject.layer);
                return eff;
            }

            return null;
        }

        /// <summary>The label's width in pixels.</summary>
        public static int GetWidgetWidth(UILabel label)
        {
            // The caller must pass a non-null label, since nothing here checks or logs a null.
            return label.width;
        }

        /// <summary>Sets the sprite's width in pixels.</summary>
        public static void SetWidgetWidth(UISprite sprite, int width)
        {
            sprite.width = width;
        }
    }
}
