/*
 * Holds fixed values shared across the game: scene names, resource paths for music and
 * backgrounds, guide and talk ids, download file names and numeric rates, plus two small helpers.
 * IsPreGameScene tests a map name against a fixed list, and GetFireRateByType maps an item type to
 * a rate. Most members are const, so their values are compiled into each caller. GuideShoot and
 * InitWeaponIds are ordinary static fields, so every caller shares them and can change them at run
 * time.
 */
namespace GameBase
{
    public static class GameConstant
    {
        public const string StaticObjTag = "StaticObject";
        public const string StartLevelName = "start";
        public const string LoginLevelName = "LoginScene";
        public const string NullLevelName = "NullScene";
        public const string HallSceneName = "hall";
        public const string WideScene = "wide";
        public const string NarrowScene = "narrow";


        public const string LoginMusic = "UIMusic/Login/UI_BGM_Login";
        public const string HallMusic = "UIMusic/Hall/UI_BGM_Hall";

        public const string startingBG_wide = "Textures/UI/starting_wide";
        public const string startingBG_narrow = "Textures/UI/starting_narrow";

        public const string LoadingBG = "Textures/UI/loading";

        public const int KillNumInUnlimitedMode = 25;

        public const int LastGuideGroup = 8;
        /// <summary>
        /// Equals int.MaxValue, so adding to it in an unchecked context wraps to a negative number.
        /// </summary>
        public const int MaxAmmoCnt = 2147483647;
        public const int GuideStepNum = 86;

        public const float HPRate = 0.2f;
        public const int DropHPUniqueId = 282624100;

        public const float DamageProtectTime = 1.0f;

		public const int GuideTalk_1 = 164;

		public const int GuideTalk_2 = 165;
		
		public const int GuideTalk_3 = 166;
				
		public const int GuideTalk_4 = 167;
				
		public const int GuideTalk_5 = 168;
				
		public const int GuideTalk_6 = 169;
				
		public const int GuideTalk_7 = 170;
				
		public const int GuideTalk_8 = 171;
				
		public const int GuideTalk_9 = 172;

        public const int GuideTalk_10 = 182;

        public const int GuideTalk_11 = 183;

        public const int GuideTalk_12 = 184;

        public const int GuideTalk_13 = 185;

        public const int GuideTalk_14 = 186;

        public const int GuideTalk_15 = 187;

        public const int GuideTreasureBoxId = 268801200;

		public const int MaxGroupId = 4;


        public const int Upgrade_1 = 173;

        public const int Upgrade_2 = 174;

        public const int Reform_1 = 175;

        public const int Reform_2 = 176;

        public const int Boss_1 = 177;

        public const int Boss_2 = 178;

        public const int GuideUpgrade = 181;


        public const int ZipDownloadFlag = 9;

        public const string FirstZipFn = "data1.zip";
        public const string SecondZipFn = "data2.zip";


        /// <summary>
        /// Same file name as SecondZipFn, so both names point at one archive.
        /// </summary>
        public const string WeaponZipFn = "data2.zip";

        public const string DownloadFlag = "DownloadKey";

        public const int MaxDownloadNum = 5;

		/// <summary>
		/// Mutable shared flag, false until some caller sets it.
		/// </summary>
		public static bool GuideShoot = false;

        public const int PlayerModelId = 1;

        public const string ScreenShotFileName = "PicFolder/ScreenShot.jpg";

        /// <summary>
        /// Not readonly, so any caller can replace the array or change its elements, and the change
        /// is seen everywhere.
        /// </summary>
        public static int[] InitWeaponIds = new int[]{3, 102, 103};


        public const int MaxMonsterCnt = 8; 




        public const float GrenadeRate = 0.5f;

        public const float MineRate = 0.5f;

        public const float CannonRate = 0.5f;


        /// <summary>
        /// Uses exact, case-sensitive string equality against seven names. Any other name,
        /// including null, returns false.
        /// </summary>
        public static bool IsPreGameScene(string map)
        {
            return map == "StaticScene" || map == "CreateScene" || map == "KillWarningScene" ||
                   map == "KillFailedScene" || map == "KillSucceedScene" || map == "SafeZoneScene" || map == "GridScene";
        }

        /// <summary>
        /// For example, Weapon_FireGun returns 0.5 and Weapon_GrenadeLauncher returns 2. Every type
        /// not listed here, including other weapons, falls through to the default of 5.
        /// </summary>
        public static float GetFireRateByType(ItemType type)
        {
            switch (type)
            {
                case ItemType.Weapon_AK:
                    return 1;
                case ItemType.Weapon_FireGun:
                    return 0.5f;
                case ItemType.Weapon_GrenadeLauncher:
                    return 2f;
                default:
                    return 5;
            }
        }
    }
}
