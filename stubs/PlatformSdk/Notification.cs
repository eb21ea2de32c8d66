// Stand-in for the device's local-notification service (the native plug-in behind the game's
// notification calls): there is no notification centre here, so nothing is scheduled or shown.
public class BelnoRaNotificationManager
{
    public static readonly BelnoRaNotificationManager Instance = new BelnoRaNotificationManager();

    public void Init() { }
}

public static class NotificationUtil
{
    public static void Tick() { }
}
