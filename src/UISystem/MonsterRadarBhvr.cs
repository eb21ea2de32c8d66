/*
 * Holds radar panels, elite monster objects and sprites, normal monster sprites and InHeart
 * sprites.
 */
using UnityEngine;
namespace UISystem
{
	public class MonsterRadarBhvr : UIBehavior
	{
		public UIPanel[] RadarAlpha = new UIPanel[3];
		/// <summary>
		/// The elite arrays default to four slots and the other arrays to three. Serialized data
		/// can change these lengths.
		/// </summary>
		public GameObject[] EliteMonsterObj =  new GameObject[4];
        public UISprite[] EliteMonster = new UISprite[4];
		public UISprite[] NormalMonster = new UISprite[3];

		public UISprite[] InHeart = new UISprite[3];

	}
}
