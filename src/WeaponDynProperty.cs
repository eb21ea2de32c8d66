/*
 * A weapon's changing values: bullets left, kept as SecureInt, and Duration.
 */
using Gameplay;
using UnityEngine;

public class WeaponDynProperty
{
	 private SecureInt _curBulletCnt;
	 public int CurBulletCount
	 {
		  get { return this._curBulletCnt; }
		  set { this._curBulletCnt = value; }
	 }
	 public float Duration = 120;
}
