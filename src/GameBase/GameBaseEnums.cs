namespace GameBase
{
    /// <summary>
    /// Begin (-1, also NONE) and End (also MAX) bracket the action ids for range checks. Ids run
    /// from 0 to 18, 19 has no name, and ActiveScenePickupPointAction is pinned at 20 with later
    /// ids counting on from it. Inserting above the pin shifts nothing after it, but inserting
    /// after 20 renumbers the rest.
    /// </summary>
    public enum ActionType
    {
        Begin = -1,
        NONE = Begin,
        ActiveSpawnPointAction,
        CreateTimerAction,
        StartTimerAction,
        CreateCounerAction,
        CounterAddAction,
        CounterClearAction,
        SceneNpcChangeStateAction,
        OutlandStartAction,
        OutlandLevelSucceedAction,
        OutlandFailedAction,
        SetOutlandLevelGlobalMessageAction,
        BroadcastMessageAction,
        OutlandStopAction,
        BossDropAction,
        PVESettleAction,
        PlayerFreezeAction,
        PlayerUnfreezeAction,
        PlayerResetAction,
        RestartTimerAction,
        /// <summary>
        /// Pinned at 20, so adding a member before it does not change its value or those that
        /// follow.
        /// </summary>
        ActiveScenePickupPointAction = 20,
        OutlandLoadNextStepAction,
        PauseSpawnPointAction,
        AddBuffToAllLivePlayersAction,
        KillAllEnemyAIAction,
        SetDefenceNpcTidAction,
        TramVehicleMoveAction,
        TramVehicleStopAction,
        ActiveSceneEffectAction,
        TimerSpeedToEndAction,
        SetGamePalyTargetAction,
        ActiveWormAction,
        EnterTrainingStateAction,
        ExitCurTrainingStateAction,
        SetCameraFocusPointAction,
        PlayNpcAnimAction,
        DisableTrainingObstacleAction,
        ChangeNavDoorStateAction,
        GotoTurretAction,
        GotoScopeRifleAction,
        ActiveSpawnPoint,
        ShowStoryAction,
        PlaySceneCameraAnimAction,
        TurretMoveAction,
        SwitchNullWeaponAction,
        SetEndlessTargetAction,
        SetMonsterCanAttackPlayerAction,
        SpawnEnemyPalyerAction,
        ActiveBaitsAreaAction,
        PrepareUnlimitModeAction,
        PlayLevelAudioAction,
        BossBeginPerformAction,
        PlaySceneCameraAnimRandomAction,
        ShowMonsterInfoAction,
        /// <summary>
        /// End takes the value after the last action. Any new action goes before End.
        /// </summary>
        End,
        MAX = End,
        /// <summary>
        /// The type GamePlayAction gives the SetEndlessTargetAction it builds itself. It lies past
        /// End, so no table row can name it, and it is not an alias of SetEndlessTargetAction,
        /// whose name must stay the one ToString gives.
        /// </summary>
        SetEndlessTarget
    }

    /// <summary>
    /// Invalid is -1, so NORMAL is 0 and is the default of an unset field.
    /// </summary>
    public enum DieType
    {
        Invalid = -1,
        NORMAL,
        Normal = NORMAL,
        TIMEUP,
        Other,
        MAX
    }

    /// <summary>
    /// Invalid is -1 and None is 0, so an unset field means None rather than Invalid.
    /// </summary>
    public enum ETrainState
    {
        Invalid = -1,
        None,
        Rotate,
        Walk,
        Navigate,
        Shoot,
        Obstacle,
        Stars,
        ChangeWeapon,
        UseProp,
        Aim,
        UseSnipingRifle,
        WalkFrobitRotate,
        WalkWithRotate,
        ManualFire,
        AutoFire,
        Grenade,
        GrenadeFire,
        DIED,
        WaitTouchMove,
        WaitUseProp,
        WaitGrenadeFire,
        WaitTipBoomFire,
        WaitUseSnipingRifle,
        WaitUseGrenade,
        WaitSnipingRifleRotate,
        WaitAutoFire,
        WaitDestroScopeStarFinish
    }

    /// <summary>
    /// Begin (-1) and End bracket the event ids for range checks. New events go before End.
    /// </summary>
    public enum EventType
    {
        Begin = -1,
        KillingEvent,
        SceneNpcChangeStateEvent,
        SurvivalEvent,
        ArriveEvent,
        LeaveEvent,
        TimerEvent,
        CounterEvent,
        CounterChangeEvent,
        RoundBeginEvent,
        RoundEndEvent,
        StepAiAllDeadEvent,
        StepTimeOutEvent,
        StepChangeEvent,
        AllReadyPlayersFinsishEvent,
        GamePlayTargetFinishByIdEvent,
        EscortedAIStartMoveSimpleEvent,
        TraningStateFinishEvent,
        GamePlayTargetFinishByNumEvent,
        StoryFinishEvent,
        SceneCameraAnimFinishEvent,
        WorldBossSkillEvent,
        BeginUnlimitEvent,
        BossEndPerformEvent,
        End
    }

    /// <summary>
    /// UnKnow is 0, so an unset level type reads as UnKnow.
    /// </summary>
    public enum LevelType
    {
        UnKnow,
        Login,
        Hall,
        Formal,
        NetOutland,
        /// <summary>The standalone outland (a campaign level) under the name the level loader uses.</summary>
        BigMap = Formal,
        VostokBigMap = NetOutland
    }

    public enum LoadingProgressType
    {
        UIRes,
        UILoad,
        SceneRes,
        GameLoad,
        LoadCsv,
        Atlas,
        LoadStarted,
        Installing,
        MemInit,
        LoadPackage
    }

    public enum MapLogicType
    {
        PVE,
        Outland = PVE,
        EMapLogicBattle = PVE,
        PVP,
        PVPMap,
        Defense,
        SimulatedDefense,
        EMapLogicNoEnd,
        EMapLogicEndless
    }

    /// <summary>
    /// Invalid is 0, the default before an outland exit has been recorded.
    /// </summary>
    public enum OutlandExitType
    {
        Invalid,
        OET_Success,
        OET_Break,
        OET_Falied
    }

    public enum RespawnReason
    {
        Init,
        ActiveRevive,
        Reset,
        Self,
        ReviveNow
    }
}
