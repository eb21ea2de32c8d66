using CSVData;
using GameUpdate;
using System.Collections;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for login, paired with LoginBhvr.
    /// </summary>
    public sealed class LoginWindow : BehaviourLocator<LoginWindow, UISystem.LoginBhvr>
    {
        private static System.Comparison<UserAccount> accountComparison;
        private string updateText = "数据更新";
        private bool isInitialized = false;
        private int loginStep = 0;
        private bool isLoginStarted = false;
        private List<UISystem.LoginAction> loginActions;
        public bool isAutoLogin;
        public float reconnectTimer;
        public bool isConnecting;
        private float progressStep;
        private float progressMax;
        /// <summary>
        /// Set once the accounts have been fetched, so the fetch happens only once.
        /// </summary>
        private bool hasFetchedAccounts = false; //判断是否要获取所有帐号信息，只获取一次
        public UserAccount currentAccount; //当前选中的服务器列表中的某一帐号
        private int actionIndex = 0;
        private int retryCount = 0;
        private CharacterZoneInfo.ZoneInfoNode selectedZone;
        private int zoneId;
        private int serverId;

        /// <summary>
        /// Waits one second before loading the advertising config from the web.
        /// </summary>
        private static IEnumerator AdvConfigLoadRoutine()
        {
            yield return new WaitForSeconds(1f);
            AdvConfig.Instance.BeginLoadFromWeb();
        }

        /// <summary>
        /// Runs the current login action after 0.1 s; actionIndex must be inside loginActions or
        /// the indexer throws.
        /// </summary>
        private IEnumerator LoginActionRoutine()
        {
            yield return new WaitForSeconds(0.1f);
            loginActions[actionIndex].Do();
        }
    }
}
