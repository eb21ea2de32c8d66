/*
 * Holds the battle HP display: a text label, three sliders, a text change object, show and hide
 * effect triggers, a bonus popup, an alpha tween and a danger effect, with friend and pause keys.
 */
using UnityEngine;
namespace UISystem
{
	public class HPBhvr : UIBehavior
	{
		public enum GroupKey
		{
			OnFriendBtnClick = 0,
			ShowPause,
		}

		public UILabel HPText;
		/// <summary>
		/// Each slider takes a 0 to 1 fraction. For example, 30 of 120 HP is 0.25.
		/// </summary>
		public UISlider HPProgressBar;
		public UISlider HPProgressBarRed;
		public GameObject HPTextChangeBtn;
		public UISlider HPWhiteProgressBar;

		public GameObject EffectShowTriger;
		public GameObject EffectHideTriger;
        
        public GameObject PopBonusText;
		public TweenAlpha AshAlpha;
		public GameObject DangerEffect;
	}
}
