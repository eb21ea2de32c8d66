/*
 * Holds an original root Transform, a 3D Camera, a BackPicture panel and a fire position for a
 * character image view.
 */
using UnityEngine;

namespace UISystem
{
	public class MainCharImageBhvr :UIBehavior
	{
		public Transform OriginalRoot;
        public Camera Camera3D;
        public UIPanel BackPicture;
        public Transform FirePos;
	}

}
