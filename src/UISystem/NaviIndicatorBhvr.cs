/*
 * Holds a pointer object, a background sprite and a text label for a navigation indicator.
 */
using UnityEngine;

namespace UISystem
{
	public class NaviIndicatorBhvr : UIBehavior
	{
		public GameObject Pointer;
		public UISprite Background;
		public UILabel Text;

	}
}
