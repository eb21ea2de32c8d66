/*
 * Holds a level-up popup: level icons and objects, paired before and current labels for level, HP
 * and energy, an icon name array and an effect position, with one hide key.
 */
using UnityEngine;
namespace UISystem
{
	public class LevelUpBhvr : UIBehavior
	{
		public enum GroupKey
		{
			OnHideBtn = 0,
		}

		public UISprite LevelIcon;

        public GameObject LevelObj1;
        public GameObject LevelObj2;

        public UISprite LevelIcon1;
        public UISprite LevelIcon2;

		/// <summary>
		/// Level, HP and energy each use one Bef label and one Cur label.
		/// </summary>
		public UILabel BefLevel;
		public UILabel CurLevelIndex;

		public UILabel BefHP;
		public UILabel CurHP;

		public UILabel BefEnergy;
		public UILabel CurEnergy;

		/// <summary>
		/// LevelIconName holds plain string names, and its length is whatever is assigned.
		/// </summary>
		public string[] LevelIconName;

		public GameObject pos; // 玩家升级的特效位置
	}
}
