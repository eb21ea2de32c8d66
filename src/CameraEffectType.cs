/*
 * Lists six camera effect kinds, numbered zero to five in order.
 */
using UnityEngine;

public enum CameraEffectType
{
    ContrastStretchEffect,
    Blur,
    Noise,
    FishEyeNew,
    Vignetting,
    FishEye,
}
