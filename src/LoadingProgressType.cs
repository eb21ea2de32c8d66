/*
 * Kinds of loading progress, numbered from zero (UIRes) to five (Atlas).
 */
using UnityEngine;

public enum LoadingProgressType
{
    UIRes = 0,
    UIScenes, 
    SceneRes, 
    Scenes,
    CSV, 
    Atlas,//图集
}
