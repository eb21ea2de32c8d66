/*
 * Holds the arena record screen's scrolling record list and its single hide action.
 */
using UISystem;

/// <summary>
///     演武场对战记录
/// </summary>
public class ArenaRecordsBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide
    }

    public EndlessList RecordList;
}
