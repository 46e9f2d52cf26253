// Stand-in for the OneSignal push service: nothing is sent or received. It keeps the app id, the
// opened-notification handler and the in-focus display option, and writes a line when started.
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit() { Debug.Log("notifications started for " + appId); }
    }

    public static string appId { get; private set; }
    public static NotificationOpened notificationOpened { get; private set; }
    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    public static Builder StartInit(string appId)
    {
        OneSignal.appId = appId;
        return new Builder();
    }
}
