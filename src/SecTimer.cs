/// <summary>
/// A timer that calls its listeners once a second while started, until each returns true.
/// </summary>
public class SecTimer : Timer
{
    public void Regist(NotifyTimer notify)
    {
        Regist(1f, notify);
    }
}
