/// <summary>
/// The task circle table. Only its counter kinds are used so far.
/// </summary>
public class TaskCircleCsv
{
    public enum CounterType
    {
        KILL_UNIT
    }
}
