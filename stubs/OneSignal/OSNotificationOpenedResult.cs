// Stand-in for the OneSignal SDK's OSNotificationOpenedResult: the game only names it as the parameter of
// OneSignal.NotificationOpened and reads nothing from it, and the stand-in never opens a notification.
public class OSNotificationOpenedResult
{
}
