using Gameplay;
using UISystem;

/// <summary>
/// One row of the task window's list (TaskView): the quest a main-line or daily chain is at, an
/// activity quest, or the first achievement of a group not yet taken, with its name, description
/// and count; its hand-in button hands the row in as the window does.
/// </summary>
public class TaskItem : EndlessItem
{
    public UILabel NameText;

    public UILabel DescText;

    public UILabel ProgressText;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        CharacterQuestData.Quest quest = dataOffer as CharacterQuestData.Quest;
        if (dataOffer is QuestCsv.MainTask)
        {
            quest = ((QuestCsv.MainTask)dataOffer).SearchCurProcedingTask();
        }
        else if (dataOffer is QuestCsv.DayTask)
        {
            quest = ((QuestCsv.DayTask)dataOffer).SearchCurProcedingTask();
        }
        if (quest != null)
        {
            UITools.FillLabel(NameText, quest.QuestName);
            UITools.FillLabel(DescText, quest.QuestDesc);
            UITools.FillLabel(ProgressText, quest.CounterData != null ? quest.CounterData.CountToMaxPercentString() : string.Empty);
            return;
        }
        AchieveCsv.AchieveGroup group = dataOffer as AchieveCsv.AchieveGroup;
        if (group == null || group.Achieves.Count == 0)
        {
            return;
        }
        AchieveCsv.AchieveData shown = group.Achieves.Find(data =>
        {
            CharacterAchieveData.Achieve achieve = GameContext.GetInstance().GetAchieveData(data.AchieveId);
            return achieve == null || achieve.State != ETaskState.FINISHED;
        }) ?? group.Achieves[group.Achieves.Count - 1];
        CharacterAchieveData.Achieve shownAchieve = GameContext.GetInstance().GetAchieveData(shown.AchieveId);
        CharacterCounterData.Counter counter = shownAchieve != null ? shownAchieve.CounterData : null;
        UITools.FillLabel(NameText, shown.AchieveName);
        UITools.FillLabel(DescText, shown.AchieveDesc);
        UITools.FillLabel(ProgressText, counter != null ? counter.CountToMaxPercentString() : string.Empty);
    }

    /// <summary>Hands in the row's finished quest or takes its achievement's reward.</summary>
    public void OnClickSubmit()
    {
        TaskView.GetInstance().SubmitTask(RealIndex);
    }
}
