/*
 * Holds the image EndlessList and four keys, from OnHide = 0 to CheckImage = 3, for an image
 * change window.
 */
using UnityEngine;

public class ImageChangeBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        OnHide = 0,
        ImageInfoShow,
        ChangeImage,
        CheckImage,
    }
    public EndlessList ImageList;
}
