/*
 * Initializes the OneSignal push SDK on Start with an empty notification-opened handler, then
 * makes notifications that arrive while the app is in focus show as notifications.
 */
using UnityEngine;

public class OneSignalController : MonoBehaviour
{
    void Start()
    {
        // Replace 'appId' with your OneSignal App ID.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }
    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
