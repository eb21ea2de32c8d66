/*
 * Holds a new-weapon popup. An array of NewItemDetail entries groups each item's icon, grade,
 * name, counts, bought and not-bought objects, and star and moon rows, alongside showType objects
 * and an effect position.
 */
using System;
using UnityEngine;


public class NewWeaponBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    {
        Hide,
    }

    /// <summary>
    /// [Serializable] lets Unity store the newItemDetail array. Because this is a struct, reading
    /// an element gives a copy. Changing a widget through that copy still works, since its fields
    /// are references, but reassigning a field needs the copy written back by index.
    /// </summary>
    [Serializable]
    public struct NewItemDetail
    {
        public UISprite WeapoinIcon;
        public UISprite Grade;
        public UILabel AddCount;  //增加百分比
        public UILabel Name;
        public GameObject goHadBuy;
        public UILabel PieceCount;
        public GameObject goNoHaveBuy;
        public GameObject StarObj;
        public GameObject MoonObj;
        public GameObject[] Stars;
        public GameObject[] Moons;
    }
    public NewItemDetail[] newItemDetail;
    public GameObject[] showType;
    public GameObject EffectPos;
}
