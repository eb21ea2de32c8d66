/*
 * Holds an exp slider with its number label, two UIWidget heads named repair and ammo, and a Spin
 * icon.
 */
using UnityEngine;

namespace UISystem
{
	public class MainProgressBarBhvr : UIBehavior
	{
		public UISlider Slider;       //经验条
		public UILabel Text;          //经验框的数字
        public UIWidget repair;       //经验条前面的条头
        public UIWidget ammo;         //同上
		public Spin SpinIcon;  
	}

}
