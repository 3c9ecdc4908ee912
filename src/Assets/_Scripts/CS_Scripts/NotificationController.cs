using UnityEngine;

public class NotificationController : MonoBehaviour
{
	#region  Static
	public static void ToggleNotification()
	{
		// A missing key counts as 1, so the first toggle ever stores 0 and turns notifications
		// off.
		PlayerPrefs.SetInt("EnableNotification", PlayerPrefs.GetInt("EnableNotification", 1) == 1 ? 0 : 1);
	}
	public static bool IsNotificationOnline()
	{
		return PlayerPrefs.GetInt("EnableNotification", 1) == 1;//default is 1/true, meaning if the variable has not been declared yet due to break change, it will be set as AUTO-ON
	}

	public static void ShowStatusBarNotification(string title, string message, int timeInSecAfter, string notificationType)
	{
		UtilsAndroid.ShowStatusBarNotification(title, message, timeInSecAfter, notificationType);
	}

	public static void StopAllStatusBarNotifications()
	{
		UtilsAndroid.StopAllStatusBarNotifications();
	}
	#endregion
}
