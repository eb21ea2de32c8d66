/// <summary>
/// Names of the nodes PawnApp builds under a pawn's skeleton for its worn look, the error
/// it logs when a worn mesh has a bone the skeleton lacks, and the shop tab that sells equipment
/// and mercenary cards.
/// </summary>
public static class Define
{
    public const string StaticBoneTName = "StaticBoneT";
    public const string RootObjTName = "RootObjT";
    public const string RootObjTNameLow = "RootObjTLow";
    public const string FindBoneErrorHintInfo = "PawnApp: bone not found on the skeleton";
    public const Gameplay.ShopPanel.CheckType EquipMercenaryCardType = Gameplay.ShopPanel.CheckType.ECheckEnhance;
}
