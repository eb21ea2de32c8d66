/*
 * Declares enums for analytics: guide steps and sub-steps, outland run status and kind, purchase
 * kinds and simple milestone events. GuideStep and GuideSubStep start at 1, so 0 is no named
 * member and the default of an unset field matches none of them. The other enums start at 0.
 */
namespace GameAnalytics
{
    public enum GuideStep
    {
        SelectNewbieType = 1,
        GestureGuide,
        TrainStation1,
        TrainStation2,
        ObtainTarinAward,
        MissonMode,
        EquipGuide,
        CharGuide,
        MecenaryGuide,
        LeftSnipe,
        SignGuide,
        LeftSnipe2,
        LeftSnipe3,
        TrainWash,
        MoveLeft,
        LeftShootHalf,
        RightShoot,
        Boom,
        WashToTheLeft,
        KaBoom
    }

    /// <summary>
    /// Members a–d are 1–4. From SubStep_05 on, the number in each name equals its value, up to
    /// SubStep_20 = 20.
    /// </summary>
    public enum GuideSubStep
    {
        a = 1,
        b,
        c,
        d,
        SubStep_05,
        SubStep_06,
        SubStep_07,
        SubStep_08,
        SubStep_09,
        SubStep_10,
        SubStep_11,
        SubStep_12,
        SubStep_13,
        SubStep_14,
        SubStep_15,
        SubStep_16,
        SubStep_17,
        SubStep_18,
        SubStep_19,
        SubStep_20
    }

    public enum OutlandStatus
    {
        Begin,
        Completed,
        Quit
    }

    public enum OutlandType
    {
        PVE,
        PVP,
        OTHER,
        HUNTING
    }

    public enum PurchaseTypeByMoney
    {
        ChanceReset,
        BizShop,
        FixSign,
        BuyImage,
        QuickFinish,
        LoanArmor,
        BattlePreparation,
        Revive,
        DayShop,
        DayShopRefresh
    }

    public enum SimpleEvent
    {
        StartApp,
        AfterResLoading,
        LoginWindow,
        CreateCharacter,
        FinishNewbie,
        UnlockPVP,
        EnterHall
    }
}
