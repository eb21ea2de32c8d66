/*
 * Passes a camera animation event string of two colon-separated numbers, such as "3:1", to the
 * controller's OnCameraAnimPreEnd; other part counts or no controller do nothing.
 */
using GameBase;
using System;
using UnityEngine;

public class CameraAnimMonitor : MonoBehaviour
{
    public SceneCameraController mController;

    public void OnAnimEnd(string index)
    {
        if (this.mController != null)
        {
            string[] strArray = index.Split(new char[] { ':' });
            if (strArray.Length == 2)
            {
                this.mController.OnCameraAnimPreEnd(CastUtil.ParseInt(strArray[0], 0), CastUtil.ParseInt(strArray[1], 0));
            }
        }
    }
}
