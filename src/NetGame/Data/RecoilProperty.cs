/*
 * Names thirty-six recoil value positions in four blocks of nine, one per stance (stand, walk,
 * jump, crouch); values run 0 to 35, so inserting or reordering a member shifts every later index.
 */
namespace NetGame.Data
{
    /// <summary>
    /// Indexes of the weapon kick values in ItemEquipData.RecoilPropertyBase/Delta.
    /// </summary>
    public enum RecoilProperty
    {
        B_Stand_UpBase,
        B_Stand_LateralBase,
        B_Stand_UpModifier,
        B_Stand_LateralModifier,
        B_Stand_UpMax,
        B_Stand_UpMaxView,
        B_Stand_LateralMax,
        B_Stand_LateralMaxView,
        B_Stand_ChangeDirProb,
        /// <summary>
        /// Each block starts at nine times its stance position: B_Walk_UpBase is 9, B_Jump_UpBase
        /// 18, B_Crouch_UpBase 27.
        /// </summary>
        B_Walk_UpBase,
        B_Walk_LateralBase,
        B_Walk_UpModifier,
        B_Walk_LateralModifier,
        B_Walk_UpMax,
        B_Walk_UpMaxView,
        B_Walk_LateralMax,
        B_Walk_LateralMaxView,
        B_Walk_ChangeDirProb,
        B_Jump_UpBase,
        B_Jump_LateralBase,
        B_Jump_UpModifier,
        B_Jump_LateralModifier,
        B_Jump_UpMax,
        B_Jump_UpMaxView,
        B_Jump_LateralMax,
        B_Jump_LateralMaxView,
        B_Jump_ChangeDirProb,
        B_Crouch_UpBase,
        B_Crouch_LateralBase,
        B_Crouch_UpModifier,
        B_Crouch_LateralModifier,
        B_Crouch_UpMax,
        B_Crouch_UpMaxView,
        B_Crouch_LateralMax,
        B_Crouch_LateralMaxView,
        /// <summary>
        /// Value 35, so an array covering every index needs 36 entries.
        /// </summary>
        B_Crouch_ChangeDirProb
    }
}
