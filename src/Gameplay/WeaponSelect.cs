/*
 * Drives a three-slot weapon bar for the main character. Each _DataItem is bound to a slot index
 * by Init. LoadWeapon picks the carried weapon whose SelectSeq equals that index. Tick then
 * redraws the matching UIItems entry whenever the loaded or reserve count changes. Init must run
 * first, because Tick reaches the window through the reference it stores.
 */
using GameBase;
using UISystem;
using UnityEngine;

namespace Gameplay
{
	public sealed class WeaponSelect : BehaviourLocator<WeaponSelect, WeaponBhvr>
	{
		public class _DataItem
		{
			private WeaponSelect mWin;

			private int mIndex;

			/// <summary>
			/// These are the last drawn counts, and Tick rewrites the UI only when they differ.
			/// Because both start at 0, a slot is first drawn once either count is non-zero.
			/// </summary>
			private int mCurBullet = 0;

			private int mMaxBullet = 0;

			private Weapon mWeapon;

			public void Init(WeaponSelect win, int ix)
			{
				mWin = win;
				mIndex = ix;
				mCurBullet = 0;
				mMaxBullet = 0;
			}

			public void Tick()
			{
				if (mWeapon != null)
				{
					int num = 0;
					int num2 = 0;
					num = mWeapon.CurBulles;
					num2 = mWeapon.DynProperty.CurBulletCount;
					int maxBulletCarry = mWeapon.MaxBulletCarry;
					// Loaded plus reserve is measured against MaxBulletCarry. For example, 10
					// loaded and 20 reserve with a carry of 60 gives 30 / 60 = 0.5, which is in
					// the top color band.
					int num3 = num + num2;
					if (num != mCurBullet || num2 != mMaxBullet)
					{
						int weaponTypeId = mWeapon.GetWeaponTypeId();
						ItemType itemType = ItemTypeUtil.ParseItemType((uint)weaponTypeId);
						// Items parsed as Arms show only their icon: all three texts are blanked
						// and the progress bar is hidden.
						if (itemType == ItemType.Arms)
						{
							UITools.FillSprite(mWin.GetBhvr().UIItems[mIndex].WeaponIcon, GetWeaponImageStr(weaponTypeId));
							mWin.GetBhvr().UIItems[mIndex].CurBulletText.text = string.Empty;
							mWin.GetBhvr().UIItems[mIndex].MiddleText.text = string.Empty;
							mWin.GetBhvr().UIItems[mIndex].MaxBulletText.text = string.Empty;
							mWin.GetBhvr().UIItems[mIndex].SetWeaponIconColor(Color.white);
							mWin.GetBhvr().UIItems[mIndex].ProgressBar.gameObject.SetActive(false);
						}
						else
						{
							mWin.GetBhvr().UIItems[mIndex].ProgressBar.gameObject.SetActive(true);
							UITools.FillSprite(mWin.GetBhvr().UIItems[mIndex].WeaponIcon, GetWeaponImageStr(weaponTypeId));
							mWin.GetBhvr().UIItems[mIndex].CurBulletText.text = num.ToString();
							mWin.GetBhvr().UIItems[mIndex].MiddleText.text = "/";
							// A reserve of exactly 200000 is shown as ∞, and the next line also
							// forces the bar full in that case.
							mWin.GetBhvr().UIItems[mIndex].MaxBulletText.text = ((num2 != 200000) ? num2.ToString() : "∞");
							float num4 = (maxBulletCarry <= 0) ? 1f : ((num3 + 0f) / (maxBulletCarry + 0f));
							mWin.GetBhvr().UIItems[mIndex].ProgressBar.value = ((num2 != 200000) ? num4 : 1f);
							// There are three color bands on the ratio: 0.4 and up, 0.3 up to 0.4,
							// and below 0.3.
							if (num4 >= 0.4f)
							{
								mWin.GetBhvr().UIItems[mIndex].SetProgressBarColor(new Color(19f / 51f, 58f / 85f, 13f / 15f, 1f));
							}
							else if (num4 < 0.4f && num4 >= 0.3f)
							{
								mWin.GetBhvr().UIItems[mIndex].SetProgressBarColor(new Color(58f / 85f, 19f / 51f, 13f / 15f, 1f));
							}
							else
							{
								mWin.GetBhvr().UIItems[mIndex].SetProgressBarColor(new Color(58f / 85f, 0f, 13f / 15f, 1f));
							}
							mWin.GetBhvr().UIItems[mIndex].SetWeaponIconColor((num != 0 || num2 != 0) ? Color.white : Color.red);
						}
						mCurBullet = num;
						mMaxBullet = num2;
					}
				}
			}

			private string GetWeaponImageStr(int weaponUniqueid)
			{
				ItemBaseData itemData = CSVData.ItemBaseCsv.Instance.GetItemData((uint)weaponUniqueid);
				if (itemData != null)
				{
					return itemData.icon;
				}
				return string.Empty;
			}

			/// <summary>
			/// This takes the first carried weapon whose SelectSeq matches this slot. If none
			/// matches, the weapon loaded earlier stays in place.
			/// </summary>
			public void LoadWeapon()
			{
				Pawn pawn = Shortcut.GetMainChar() as Pawn;
				for (int i = 0; i < pawn.CarryWeapons.Count; i++)
				{
					if (pawn.CarryWeapons[i].SelectSeq == mIndex)
					{
						mWeapon = pawn.CarryWeapons[i];
						break;
					}
				}
			}

			public void UnloadWeapon()
			{
				mWeapon = null;
			}
		}

		private const int MaxWeaponCount = 3;

		private WeaponSelect.State state;

		private bool isActive;

		private float timer;

		/// <summary>
		/// The array starts with three null elements, so each entry must be created and Init-ed
		/// before Tick or LoadWeapon.
		/// </summary>
		public WeaponSelect._DataItem[] dataItems = new _DataItem[3];

		private WeaponSelect owner;

		private int selectedIndex;

		private int lastIndex;

		private int pendingIndex;

		private Weapon currentWeapon;

		private enum State
		{
			MainChar,
			TurretOprator,
			ScopeProjectileOprator
		}

		/// <summary>The window's Bhvr.</summary>
		public WeaponBhvr GetRoot()
		{
		    return GetBhvr();
		}

		/// <summary>Whether the window is open.</summary>
		public bool IsActive()
		{
		    // This reads the base locator's isActive, not the private field of the same name
		    // declared in this class.
		    return base.isActive;
		}
	}
}
