/*
 * Holds the gift-bag purchase window's widgets: price label and coin icon, success, detail and
 * confirm objects, two titles, and arrays of DetailItem rows and item objects.
 */
using System;
using UISystem;
using UnityEngine;

public class BuyGiftBagBhvr : UIBehavior
{
    /// <summary>
    /// [Serializable] lets Unity show and save each DetailItem's four widget references inside the
    /// detailItem array in the inspector.
    /// </summary>
    [Serializable]
    public class DetailItem
    {
        public UILabel labelCount;
        public UILabel labelName;
        public UISprite spriteIcon;
        public UISprite spriteGradeIcon;
    }

    public UILabel labelPrice;
    public UISprite spriteCoinIcon;
    public GameObject goScuess;
    public GameObject goDetail;
    public UILabel title;
    public UILabel BuyTitle;
    public GameObject goSure;
    public DetailItem[] detailItem;
    public GameObject[] goItem;

    public enum GroupKey
    {
        OnBuyGiftBag,
        OnCloseWin,
    }
}
