/// <summary>
/// Task template types.
/// </summary>
public static class AchievementConstDefine
{
    /// <summary>The Type of the task template rows that are achievements.</summary>
    public const uint AchieveType = (uint)ETaskType.E_TaskType_Achieve;
}
