// Stand-in for the OneSignal push SDK for Unity (OneSignal, OSNotificationOpenedResult): it records
// the app id and the opened-notification handler; Host.OpenNotification hands a notification to it.
// Nothing is sent anywhere.
public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public static string appId { get; private set; }
    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
    internal static NotificationOpened _opened;

    public static UnityBuilder StartInit(string appId)
    {
        OneSignal.appId = appId;
        return new UnityBuilder();
    }

    internal static void Reset()
    {
        appId = null;
        _opened = null;
        inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
    }

    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            _opened = handler;
            return this;
        }

        public void EndInit()
        {
        }
    }
}
