/*
 * Initializes OneSignal at scene start, passes opened notifications to HandleNotificationOpened,
 * and shows notifications that arrive while the app is in focus.
 */
using UnityEngine;

public class FireBaseNotification : MonoBehaviour {

	static OneSignal.NotificationOpened bu;
	
	// Use this for initialization
	void Start() {
		OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened(HandleNotificationOpened).EndInit();
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	}
	
	private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
	}
}
