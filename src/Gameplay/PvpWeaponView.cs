/*
 * Shows the main player's weapon slots in PvP. dataItems holds one _DataItem per slot.
 * RefreshWeapons creates any missing items and binds each one to the carried weapon whose
 * SelectSequence equals its index. Each item's Tick redraws its slot's icon, ammo texts and
 * progress bar only when the clip or bag count has changed, or when a refresh is flagged. An empty
 * slot shows a placeholder icon with blank texts.
 */
namespace Gameplay
{
    using CSVData;
    using GameBase;
    using NetGame;
    using NetGame.Player;
    using NetGame.Weapon;
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpWeaponView : BehaviourLocator<PvpWeaponView, PVPWeaponBhvr>
    {
        private const int MaxWeaponCount = 3;
        private PvpWeaponView cachedView;
        private int currentWeaponIndex;
        private int lastWeaponIndex;
        private int selectedIndex;
        private GameBase.Weapon currentWeapon;
        private State currentState;
        private bool needsRefresh;
        private float refreshTimer;
        /// <summary>
        /// Length comes from the table; each index is also the UIItems index and the SelectSequence
        /// that a weapon must match.
        /// </summary>
        public _DataItem[] dataItems = new _DataItem[ConstantTable.ayn(145952)];
        
        public class _DataItem
        {
            private PvpWeaponView mWin;
            private int mIndex;
            /// <summary>
            /// mMaxBullet holds the bag count drawn last time, not a maximum; Init sets both counts
            /// from table values.
            /// </summary>
            private int mCurBullet;
            private int mMaxBullet;
            private NetWeapon mWeapon;
            /// <summary>
            /// When set, forces the next Tick to redraw even if the counts have not changed.
            /// </summary>
            public bool isRefresh;
            
            public void Init(PvpWeaponView win, int ix)
            {
                this.mWin = win;
                this.mIndex = ix;
                this.mCurBullet = ConstantTable.ayn(145956);
                this.mMaxBullet = ConstantTable.ayn(145960);
                this.isRefresh = ConstantTable.ayn(145964) != 0;
            }
            
            public void Tick()
            {
                if (this.mWeapon == null)
                {
                    PVPWeaponBhvr._UIItem emptyItem = this.mWin.GetBhvr().UIItems[this.mIndex];
                    // The slot is redrawn only while it is shown and its icon name differs from a
                    // string-table name, so the placeholder is not refilled while the name already
                    // matches.
                    if (emptyItem.RootObj.activeInHierarchy && emptyItem.WeaponIcon.name != StringTable.ays(75611))
                    {
                        UITools.FillSprite(emptyItem.WeaponIcon, StringTable.ays(94072));
                        emptyItem.CurBulletText.text = string.Empty;
                        emptyItem.MiddleText.text = string.Empty;
                        emptyItem.MaxBulletText.text = string.Empty;
                        emptyItem.SetWeaponIconColor(Color.white);
                    }
                    return;
                }
                
                // The arguments passed to the three ammo queries come from the table.
                int curBullet = this.mWeapon.GetAmmoInClip(ConstantTable.ayn(145976));
                int bagBullet = this.mWeapon.GetAmmoInBag(ConstantTable.ayn(145980));
                int maxBagBullet = this.mWeapon.GetMaxAmmoInBag(ConstantTable.ayn(145984));
                int totalBullet = curBullet + bagBullet;
                // Skips the redraw when neither the clip count nor the bag count has changed since
                // the last draw and no refresh is flagged.
                if ((curBullet == this.mCurBullet) && (bagBullet == this.mMaxBullet) && !this.isRefresh)
                {
                    return;
                }
                if (this.isRefresh)
                {
                    // The flag is cleared at once, so a forced redraw happens only once.
                    this.isRefresh = ConstantTable.ayn(145988) != 0;
                }
                
                int itemTypeId = this.mWeapon.PropertyStatic.WeaponBaseId.ItemTypeId;
                ItemType itemType = ItemTypeUtil.ParseItemType((uint) itemTypeId);
                PVPWeaponBhvr._UIItem uiItem = this.mWin.GetBhvr().UIItems[this.mIndex];
                // Item types equal to a table value show only the icon: the texts are blanked and
                // the bar is shown or hidden by a table flag.
                if ((int) itemType == ConstantTable.ayn(145992))
                {
                    UITools.FillSprite(uiItem.WeaponIcon, this.GetWeaponImageStr(itemTypeId));
                    uiItem.CurBulletText.text = string.Empty;
                    uiItem.MiddleText.text = string.Empty;
                    uiItem.MaxBulletText.text = string.Empty;
                    uiItem.SetWeaponIconColor(Color.white);
                    uiItem.ProgressBar.gameObject.SetActive(ConstantTable.ayn(145996) != 0);
                }
                else
                {
                    uiItem.ProgressBar.gameObject.SetActive(ConstantTable.ayn(146000) != 0);
                    UITools.FillSprite(uiItem.WeaponIcon, this.GetWeaponImageStr(itemTypeId));
                    uiItem.CurBulletText.text = curBullet.ToString();
                    uiItem.MiddleText.text = StringTable.ays(392);
                    // A bag count equal to a table value shows a string-table text instead of the
                    // number.
                    uiItem.MaxBulletText.text = (bagBullet == ConstantTable.ayn(146004)) ? StringTable.ays(94101) : bagBullet.ToString();
                    // The rate counts clip plus bag over the bag maximum; for example, a clip of
                    // 10, a bag of 20 and a maximum of 60 give 30/60 = 0.5. A clip of 30 with a
                    // full bag of 60 gives 1.5. When maxBagBullet is not above the table
                    // threshold, a table default is used.
                    float fillRate = (maxBagBullet > ConstantTable.ayn(146008)) ? (totalBullet / ((float) maxBagBullet)) : ConstantTable.nif(146012);
                    uiItem.ProgressBar.value = (bagBullet == ConstantTable.ayn(146016)) ? ConstantTable.nif(146020) : fillRate;
                    // The bar colour is one of three table colours, chosen by comparing fillRate
                    // with two table thresholds in order from the first down.
                    if (fillRate >= ConstantTable.nif(146024))
                    {
                        uiItem.SetProgressBarColor(new Color(ConstantTable.nif(146028), ConstantTable.nif(146032), ConstantTable.nif(146036), ConstantTable.nif(146040)));
                    }
                    else if (fillRate >= ConstantTable.nif(146044))
                    {
                        uiItem.SetProgressBarColor(new Color(ConstantTable.nif(146048), ConstantTable.nif(146052), ConstantTable.nif(146056), ConstantTable.nif(146060)));
                    }
                    else
                    {
                        uiItem.SetProgressBarColor(new Color(ConstantTable.nif(146064), ConstantTable.nif(146068), ConstantTable.nif(146072), ConstantTable.nif(146076)));
                    }
                    // The icon turns red only when both the clip and the bag are empty.
                    uiItem.SetWeaponIconColor(((curBullet == 0) && (bagBullet == 0)) ? Color.red : Color.white);
                }
                
                // The counts are stored after drawing, so the next Tick compares against what is
                // now on screen.
                this.mCurBullet = curBullet;
                this.mMaxBullet = bagBullet;
            }
            
            private string GetWeaponImageStr(int weaponUniqueid)
            {
                ItemBaseData data1 = CSVData.ItemBaseCsv.Instance.GetItemData((uint) weaponUniqueid);
                // An item id with no item data gives an empty sprite name.
                return (data1 != null) ? data1.btd : string.Empty;
            }
            
            public void LoadWeapon()
            {
                // The as-cast gives null for any other pawn type, and the method then leaves the
                // slot unchanged.
                NetGame.Player.NetPlayerPawn pawn1 = NetShortcut.GetMainChar() as NetPlayerPawn;
                if (pawn1 == null)
                {
                    return;
                }
                foreach (NetWeapon weapon1 in pawn1.CarryWeapons)
                {
                    // The first weapon with a matching SelectSequence is taken; if none matches,
                    // mWeapon keeps its earlier value.
                    if (weapon1.SelectSequence == this.mIndex)
                    {
                        this.mWeapon = weapon1;
                        // The slot is flagged, so the next Tick redraws it for the new weapon.
                        this.isRefresh = ConstantTable.ayn(146080) != 0;
                        break;
                    }
                }
            }
            
            public void UnloadWeapon()
            {
                this.mWeapon = null;
            }
        }
        
        private enum State
        {
            MainChar,
            TurretOprator,
            ScopeProjectileOprator
        }

        /// <summary>
        /// The main player's carried weapons changed: every slot binds its weapon again.
        /// </summary>
        public void RefreshWeapons()
        {
            // Items are created only for null entries, so calling this again keeps the existing
            // items and only binds their weapons again.
            for (int i = 0; i < dataItems.Length; i++)
            {
                if (dataItems[i] == null)
                {
                    dataItems[i] = new _DataItem();
                    dataItems[i].Init(this, i);
                }
                dataItems[i].LoadWeapon();
            }
        }
    }
}
