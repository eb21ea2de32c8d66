using Gameplay;
using UISystem;

/// <summary>
/// One row of the arena records (ArenaRecordsPanel): the opponent, whether the player attacked or
/// was attacked and won or lost, the ranks it changed and how long ago.
/// </summary>
public class ArenaRecordItem : EndlessItem
{
    public UILabel PlayerName;

    public UILabel ResultText;

    public UILabel RankChangedText;

    public UILabel TimeText;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        CharacterArenaData.BattleRecord record = dataOffer as CharacterArenaData.BattleRecord;
        if (record == null)
        {
            return;
        }
        // The opponent's name comes with its info, asked for where it is not known yet.
        GameContext.GetInstance().GetOtherPlayerInfo(record.EnemyCid, cid => UITools.FillLabel(PlayerName, record.PlayerName));
        UITools.FillLabel(PlayerName, record.PlayerName);
        UITools.FillLabel(ResultText, StaticText.LoadString(record.BeAttack
            ? (record.IWin ? StaticText.TextType.ST_DefenseSuccess : StaticText.TextType.ST_DefenseFail)
            : (record.IWin ? StaticText.TextType.ST_AttackSuccess : StaticText.TextType.ST_AttackFail)));
        UITools.FillLabel(RankChangedText, record.RankChanged);
        UITools.FillLabel(TimeText, record.GetPassedTimeStr());
    }
}
