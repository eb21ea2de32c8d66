/*
 * Holds the image selection window's endless list and the event keys that its items, such as
 * ChooseImageItem, send to it.
 */
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using UnityEngine;
using GameLogic;
using GameCore;
using UISystem;
using Protocol;

public class ChooseImageBhvr : UIBehavior
{
    public EndlessList ImageList;

    public enum GroupKey : int
    {
        OnHide = 0,
        ImageInfoShow,
        ChangeImage,
        CheckImage
    }
}
