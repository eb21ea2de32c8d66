/*
 * Holds the loading screen: ad data, random and progress labels, a background texture, and
 * separate normal and arena roots. The arena root's player slots are split into left and right
 * arrays for the V1, V2 and V4 layouts.
 */
using UnityEngine;

namespace UISystem
{
	public class LoadingBhvr : UIBehavior
    {
        /// <summary>
        /// 显示的广告（广告的位置，广告的时间点）
        /// </summary>
        public GameUpdate.AdvPosition AdvData;
		public UILabel RandomText;
		public UILabel ProgressText;
        public UITexture BGTexture;
        public GameObject NormalLoading;
        public GameObject ArenaLoading;

        /// <summary>
        /// Each layout has its own left and right arrays, so code filling player slots must pick
        /// the pair that matches the layout.
        /// </summary>
        public PvpLoadingInfoItem[] V1LeftPlayers;
        public PvpLoadingInfoItem[] V1RightPlayers;
        public PvpLoadingInfoItem[] V2LeftPlayers;
        public PvpLoadingInfoItem[] V2RightPlayers;
        public PvpLoadingInfoItem[] V4LeftPlayers;
        public PvpLoadingInfoItem[] V4RightPlayers;
    }

}
