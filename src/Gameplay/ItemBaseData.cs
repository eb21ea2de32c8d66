/*
 * Public fields hold one item row's columns. Many properties and methods are aliases that return
 * the same id, icon, GradeSprite or localized text under other names, so callers using any of
 * those names get the same value. The three private key fields are set through the one-argument
 * methods and read back through Localization.Get in the bare forms; GetDescKey is the one getter
 * that returns the raw description key. The Is* checks compare classId, order or the weapon group
 * of id against enum values, and CompareTo lets a list of rows sort ascending by id.
 */
using System;

namespace Gameplay
{
    /// <summary>
    /// One row of the item table (ItemBaseCsv). Name, BaseDescribe and Style hold localization keys:
    /// the one-argument form stores the key, the bare form (Name, BaseDescribe) returns the text.
    /// </summary>
    public class ItemBaseData : IComparable<ItemBaseData>
    {
        public uint id;
        public uint classId;
        public uint order;
        public uint family;
        public uint genus;
        public uint starLev;
        public uint minLevel;
        public uint grade;
        public uint maxLevel;
        public uint maxStackCount;
        public uint caraPrice;
        public string icon;
        public string IconBig;
        public string ItemType;
        public string Icon;
        public float SellID;
        public float BuyID;
        public uint ItemShow;
        public uint StrengthPre;
        public int Model;
        public int ModelLevel;
        public int SexReq;
        public int TyreReq;
        public float UseLevelTerm;
        public UInt32[] nAIReq;
        public string Icon2;
        public string btd;
        public uint bsl;
        public uint ValidSeconds;
        public string FullPathUri;
        public int ImageAnim;
        public int LWeaponID;
        public int RWeaponID;
        public float Param1;
        public float Param2;
        public int wEquipType;
        public string GradeSprite;
        public string Back;
        public string PinZhiName;
        public string bte;
        public int ItemEffectId;
        public float CoolDown;
        public uint SuitType;
        public int IsSuit;
        public string nnsText;
        public string nnuText;

        private string mName;
        private string mBaseDescribe;
        private string mStyle;

        /// <summary>
        /// Six uint aliases and IDD all return id; IDD casts to int, so an id of 3000000000 reads
        /// as -1294967296.
        /// </summary>
        public uint itemTypeId { get { return id; } }

        public uint TypeId { get { return id; } }

        public uint TypeID { get { return id; } }

        public uint UniqueId { get { return id; } }

        public uint ItemId { get { return id; } }

        public uint ItemTypeId { get { return id; } }

        public int IDD { get { return (int)id; } }

        /// <summary>
        /// These icon aliases return the small icon field, not Icon or Icon2; among the icon
        /// getters only iconWide returns IconBig.
        /// </summary>
        public string iconId { get { return icon; } }

        public string mIcon { get { return icon; } }

        public string iconWide { get { return IconBig; } }

        /// <summary>
        /// Goes through Name(), so the key is localized again on each read.
        /// </summary>
        public string szName { get { return Name(); } }

        public string szIcon { get { return icon; } }

        public string iconID { get { return icon; } }

        public string IconPath { get { return icon; } }

        public string iconAtlasPath { get { return icon; } }

        public uint Grade { get { return grade; } }

        public void Name(string name)
        {
            mName = name;
        }

        /// <summary>
        /// Localizes the stored key on every call rather than caching the text.
        /// </summary>
        public string Name()
        {
            return Localization.Get(mName);
        }

        public string GetName()
        {
            return Name();
        }

        public string GetNameString()
        {
            return Name();
        }

        public void BaseDescribe(string baseDescribe)
        {
            mBaseDescribe = baseDescribe;
        }

        public string BaseDescribe()
        {
            return Localization.Get(mBaseDescribe);
        }

        /// <summary>The localization key of the description.</summary>
        public string GetDescKey()
        {
            return mBaseDescribe;
        }

        public string GetDesc()
        {
            return BaseDescribe();
        }

        public void Style(string style)
        {
            mStyle = style;
        }

        /// <summary>The ItemType column holds the localization key of the type name.</summary>
        public string GetTypeName()
        {
            return Localization.Get(ItemType);
        }

        public string GetGradeSprite()
        {
            return GradeSprite;
        }

        /// <summary>
        /// GetGradeName, Quantity_Grade, GetItemQuality and GetRankIcon all return the raw
        /// GradeSprite value without localizing it; only GetPinZhiName and GetGradeNameString go
        /// through Localization.
        /// </summary>
        public string GetGradeName()
        {
            return GetGradeSprite();
        }

        public string Quantity_Grade()
        {
            return GetGradeSprite();
        }

        public string GetItemQuality()
        {
            return GetGradeSprite();
        }

        public string GetRankIcon()
        {
            return GetGradeSprite();
        }

        public string GetPinZhiName()
        {
            return Localization.Get(PinZhiName);
        }

        public string GetGradeNameString()
        {
            return GetPinZhiName();
        }

        /// <summary>The level texts of the opened-box list (columns "nns" and "nnu").</summary>
        public string nns()
        {
            return nnsText;
        }

        public string nnu()
        {
            return nnuText;
        }

        public string GetBack()
        {
            return Back;
        }

        /// <summary>Items are ordered by id; the same item compares 0.</summary>
        public int CompareTo(ItemBaseData other)
        {
            // uint.CompareTo gives -1, 0 or 1; ids 5 and 9 give -1, so the row with id 5 sorts
            // first.
            return id.CompareTo(other.id);
        }

        public bool IsArmor()
        {
            return classId == (uint)CSVData.ClassId.Armor;
        }

        public bool IsWeapon()
        {
            return classId == (uint)CSVData.ClassId.Weapon;
        }

        /// <summary>
        /// Helmets are told by the order column, not by classId, so IsHelmet does not depend on
        /// IsArmor; either of the two helmet order values matches.
        /// </summary>
        public bool IsHelmet()
        {
            return order == (uint)EEquipOrder.E_EquipOrder_HelmetAttack || order == (uint)EEquipOrder.E_EquipOrder_HelmetDef;
        }

        /// <summary>Firearms are the primary weapons; melee and thrown weapons are not.</summary>
        public bool IsPrimaryWeapon()
        {
            // Passes the item id itself, cast to int, to the weapon group lookup, not LWeaponID.
            return WeaponTypeUtil.GetWeaponGroupId((int)id) == (int)ClientDef.WeaponGroupType.FirearmAndWeapon;
        }
    }
}
