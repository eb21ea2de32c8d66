/*
 * Holds a navigation arrow: the arrow object, a distance label, effect objects, an extra arrow and
 * two position Transforms. It also declares a callback delegate type.
 */
using UnityEngine;

namespace UISystem
{
	public class NaviArrowBhvr : UIBehavior
	{
        /// <summary>
        /// This is a parameterless void delegate type. No field of this type is kept in this class.
        /// </summary>
        public delegate void FirstShowCallBack();

		public GameObject ArrowObj;
		public UILabel DistanceText;

		public GameObject EffectObj;
		public GameObject FirstShowEffect;
        public GameObject ArrowP;        //指向箭头追加的箭头
    
        public Transform ArrowPos;
        public Transform ArrowPrimaryPos;    // 边缘位置缓存
	}
}
